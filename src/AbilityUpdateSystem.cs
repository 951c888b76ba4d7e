/*
 * Execute system that stores the shared contexts; its Execute performs no work.
 */
using UnityEngine;
using Entitas;
using FishRun;
using Config;

public class AbilityUpdateSystem : IExecuteSystem
{
    private readonly Contexts _contexts;

    public AbilityUpdateSystem(Contexts contexts)
    {
        _contexts = contexts;
    }

    public void Execute()
    {
    }
}
