using Config;

public enum TriggerStatus {
    Enter,
    Stay,
    Exit,
}

public class TriggerData {

    public int detectorId;
    public int targetId;
    public TriggerStatus status = TriggerStatus.Exit;

    /// <summary>
    /// detectorId fills the high 32 bits and targetId the low 32 bits, so each pair of ids has its own key;
    /// for example 3 and 5 give a different key from 5 and 3.
    /// </summary>
    public long key {
        get {
            return  ((long)detectorId << 32) | (uint)targetId;
		} 
	}
}
