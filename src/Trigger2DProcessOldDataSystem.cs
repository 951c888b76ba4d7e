/*
 * Ages the trigger record: an entry already at Exit is removed, and any other entry is set to Exit
 * until new data refreshes it. A contact seen in a single step goes Enter, then Exit on the next
 * step, and is removed one step later.
 */
using System.Collections.Generic;
using Entitas;

public class Trigger2DProcessOldDataSystem : IExecuteSystem
{
    private readonly PhysContext _physContext;
    /// <summary>
    /// Keys are gathered first because a Dictionary cannot change while it is being enumerated; the
    /// list is reused across steps.
    /// </summary>
    private List<long> _keysToRemove = new List<long>();

    public Trigger2DProcessOldDataSystem(Contexts contexts)
    {
        _physContext = contexts.phys;
    }

    public void Execute()
    {
        _keysToRemove.Clear();
        var record = _physContext.trigger2DRecord.value;
        var ie = record.GetEnumerator();
        while (ie.MoveNext())
        {
            var data = ie.Current.Value;
            if (data.status == TriggerStatus.Exit)
            {
                _keysToRemove.Add(data.key);
            }
            else
            {
                data.status = TriggerStatus.Exit;
            }
        }

        for (int i = 0; i < _keysToRemove.Count; i++)
        {
            record.Remove(_keysToRemove[i]);
        }
    }
}
