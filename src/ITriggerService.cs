/// <summary>
/// Receives trigger contacts found by the detection systems and hands them to the detector
/// entity named in the data (TriggerService queues them on its enter and exit lists).
/// </summary>
public interface ITriggerService
{
    void TriggerEnter(TriggerData data);

    void TriggerStay(TriggerData data);

    void TriggerExit(TriggerData data);
}
