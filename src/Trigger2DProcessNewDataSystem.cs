/*
 * Folds this step's raw 2D trigger data into the record: a key already present is replaced and
 * reported as Stay, and a new key is added and reported as Enter.
 */
using Entitas;

public class Trigger2DProcessNewDataSystem : IExecuteSystem
{
    private readonly PhysContext _physContext;
    private readonly ITriggerService _triggerService;

    public Trigger2DProcessNewDataSystem(Contexts contexts, Services services)
    {
        _physContext = contexts.phys;
        _triggerService = services.TriggerService;
    }

    public void Execute()
    {
        var data = _physContext.rawTrigger2DData.value;
        var record = _physContext.trigger2DRecord.value;
        var count = data.Count;
        for (int i = 0; i < count; i++)
        {
            var d = data[i];
            // Two raw entries with the same key in one step give Enter for the first and Stay for
            // the second.
            if (record.ContainsKey(d.key))
            {
                record[d.key] = d;
                d.status = TriggerStatus.Stay;
                _triggerService.TriggerStay(d);
            }
            else
            {
                record.Add(d.key, d);
                d.status = TriggerStatus.Enter;
                _triggerService.TriggerEnter(d);
            }
        }
        // Emptying the raw list means the next step sees only data gathered after this point.
        data.Clear();
    }
}
