/*
 * Turns each step's raw overlaps on a trigger entity into Enter, Stay and Exit calls on the
 * trigger service, using TriggerRecord to remember who was inside last step. Records not refreshed
 * this step end with Exit status and get TriggerExit. A record already at Exit when the next step
 * begins is dropped. Each entity in the group must also have TriggerRecord.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;

/// <summary>
/// Trigger处理系统
/// </summary>
public class TriggerProcessSystem : IExecuteSystem
{
    IGroup<GameEntity> _group;

    List<GameEntity> _buffer;

    private readonly ITriggerService _triggerService;

    private List<int> _keysToRemove = new List<int>();

    public TriggerProcessSystem(Contexts contexts, Services services)
    {
        _group = contexts.game.GetGroup(GameMatcher.RawTriggerData);
        _buffer = new List<GameEntity>();

        _triggerService = services.TriggerService;
    }

    public void Execute()
    {
        foreach (var e in _group.GetEntities(_buffer))
        {
            _keysToRemove.Clear();

            var rawTriggerList = e.rawTriggerData.value;
            var triggerRecord = e.triggerRecord.value;

            var enumertor = triggerRecord.GetEnumerator();
            // Marks each record Exit unless it already was, in which case its key is queued for
            // removal.
            while (enumertor.MoveNext())
            {
                var record = enumertor.Current.Value;
                if (record.status == TriggerStatus.Exit)
                {
                    _keysToRemove.Add(record.targetId);
                }
                else
                {
                    record.status = TriggerStatus.Exit;
                }
            }

            // Removal waits until enumeration ends, since changing a Dictionary mid-enumeration
            // throws.
            for (int i = 0; i < _keysToRemove.Count; i++)
            {
                triggerRecord.Remove(_keysToRemove[i]);
            }

            // Sorting by targetId makes callbacks come in ascending id order and puts duplicates
            // side by side.
            if(rawTriggerList.Count > 1)
                rawTriggerList.Sort(Sort);

            int length = rawTriggerList.Count;
            for (int i = 0; i < length; i++)
            {
                var triggerData = rawTriggerList[i];

                // With duplicate targetIds in one step, the first adds the record and fires Enter;
                // the second finds the key and fires Stay.
                if (triggerRecord.ContainsKey(triggerData.targetId))
                {
                    triggerRecord[triggerData.targetId] = triggerData;
                    triggerData.status = TriggerStatus.Stay;

                    _triggerService.TriggerStay(triggerData);
                }
                else
                {
                    triggerRecord.Add(triggerData.targetId, triggerData);
                    triggerData.status = TriggerStatus.Enter;

                    _triggerService.TriggerEnter(triggerData);
                }
            }

            enumertor = triggerRecord.GetEnumerator();
            while (enumertor.MoveNext())
            {
                if(enumertor.Current.Value.status == TriggerStatus.Exit)
                {
                    _triggerService.TriggerExit(enumertor.Current.Value);
                }
            }

            rawTriggerList.Clear();
        }
    }

    private int Sort(TriggerData item1, TriggerData item2)
    {
        return item1.targetId - item2.targetId;
    }

}
