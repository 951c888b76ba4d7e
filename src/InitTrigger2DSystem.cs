/*
 * Puts an empty raw trigger list and an empty trigger record on the Phys context at start-up, so
 * the trigger systems can read both without creating them.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using LockStep;
using Designs;

public class InitTrigger2DSystem : IInitializeSystem
{
    private readonly Contexts _contexts;

    public InitTrigger2DSystem(Contexts contexts)
    {
        _contexts = contexts;
    }

    public void Initialize()
    {
        _contexts.phys.SetRawTrigger2DData(new List<TriggerData>());
        _contexts.phys.SetTrigger2DRecord(new Dictionary<long, TriggerData>());
    }
}
