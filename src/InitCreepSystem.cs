/*
 * At startup, spawns one creep and starts the creep respawn timer.
 */
using DG.Tweening;
using Entitas;
using FishRun;
using Config;
using Debuger;
using Crystal;
using FishRun.Utils;
using LockStep;
using UnityEngine;

public class InitCreepSystem : IInitializeSystem
{
    readonly Contexts _contexts;
    readonly Services _services;
    readonly StatusContext _status;
    public InitCreepSystem(Contexts contexts, Services services)
    {
        _contexts = contexts;
        _services = services;
        _status = contexts.status;
    }

    public void Initialize()
    {
        // The respawn delay is read from the data table under key 601, for the current game time
        // index.
        float time = AppFacade.DManager.DDataTableManager.GetTime(601, _status.gameTimeIndex.value);
        // The controller's creep counter is raised before the creep is created.
        SingletonMono<GameController>.Instance.creepCount++;
        _services.CreatorService.CreateCreep();
        _services.TimerService.CreateCreepRespawnTimer(time);
    }
}
