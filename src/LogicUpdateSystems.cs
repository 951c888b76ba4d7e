/*
 * Builds the per-frame logic pipeline as one Entitas feature, whose systems run in the order they
 * are added. Timers and status update first, then world setup, views, deaths and the per-kind
 * entity systems. Effects and buffs are processed before movement, physics and position updates;
 * border limits and game events follow, and DestroySystem runs last.
 */
using UnityEngine;
using Entitas;
using FishRun.Utils;
using Common;
using FishRun;

public class LogicUpdateSystems : Feature
{
    public LogicUpdateSystems(Contexts contexts, Services services)
    {
        Add(new TimerSystems(contexts, services));
        Add(new StatusSystems(contexts, services));
        Add(new InitWorldSystem(contexts, services));
        Add(new InitBattleSettingSystem(contexts, services));
        Add(new ViewSystem(contexts, services));
        Add(new DieSystem(contexts, services));
        Add(new CharacterSystems(contexts, services));
        Add(new ItemSystems(contexts, services));
		Add(new CheeseSystems(contexts, services));
        Add(new CreepSystems(contexts, services));
        Add(new TrapSystems(contexts, services));
        Add(new EffectSystems(contexts, services));
        Add(new BuffSystems(contexts, services));
        Add(new MoveSystem(contexts));
        Add(new CreepMoveSystem(contexts));
        Add(new PhysicsSystems(contexts, services));
        Add(new PositionUpdateSystem(contexts));
        Add(new BorderLimitSystem(contexts));
        Add(new GameEventSystems(contexts));
        Add(new DestroySystem(contexts));

    }
}
