/*
 * Runs the two timed phases that follow a creep's counter roll. Each fixed step it counts
 * runawayTime down; when that reaches zero it stops the roll animation and starts runawayStopTime.
 * When the stop phase also runs out, or has zero length, the creep's counter target and counter
 * mana are cleared, its mana is restored to priEnergy and its status returns to Manyou. The stop
 * phase is only counted once runawayTime is zero, so the phases always run in that order.
 */
using Entitas;
using FishRun.Utils;

public sealed class CreepRunawaySystem : IExecuteSystem {

    readonly GameContext _gameContext;
    readonly Services _services;
    readonly IGroup<GameEntity> _group;

    DPlayerStruct _playerStruct;

    public CreepRunawaySystem(Contexts contexts,Services services){
        this._gameContext = contexts.game;
        this._services = services;
        this._group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Creep).NoneOf(GameMatcher.Dead));
        this._playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    public void Execute() {
        foreach (var e in _group.GetEntities())
        {
            if (e.isDead)
            {
                continue;
            }
            
            if(e.runawayTime.value!= 0)
            {
                NpcStruct npcStruct = e.creepStruct.value;
                // Counts in whole fixed steps: with runawayTime 0.1 and fixedTime 0.04 it reads
                // 0.06, 0.02, then -0.02, which is clamped to 0 below so the nonzero tests stay
                // reliable.
                e.runawayTime.value -= LockStep.LockStepConst.fixedTime;

                if(e.runawayTime.value <= 0)
                {
                    e.runawayTime.value = 0;   

                    FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(e, FishRun.AnimatorMotionType.Roll, false);        
                    // The stop phase starts as soon as the roll ends. If runawayStopTime is zero
                    // the creep skips the stand pose and its counter state is reset at once.
                    e.ReplaceRunawayStopTime(npcStruct.runawayStopTime);

                    if(npcStruct.runawayStopTime > 0) {
                        FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(e, FishRun.AnimatorMotionType.Stand, true);
                    } else {
                        e.ReplaceConterID(0);
                        e.ReplaceConterMana(0);
                        e.ReplaceMana(npcStruct.priEnergy);
                        e.ReplaceCreepStatus(CreepStatus.Manyou);
                    }
                }
            }
            else if(e.runawayStopTime.value != 0)
            {
                e.runawayStopTime.value -= LockStep.LockStepConst.fixedTime;

                if(e.runawayStopTime.value <= 0)
                {
                    e.runawayStopTime.value = 0;
                    e.ReplaceConterID(0);
                    e.ReplaceConterMana(0);
                    e.ReplaceMana(e.creepStruct.value.priEnergy);

                    FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(e, FishRun.AnimatorMotionType.Stand, false);
                    e.ReplaceCreepStatus(CreepStatus.Manyou);
                }
            }
        }
    }

    /// <summary>
    /// Replaces only on a real change, since any replacement reaches the CreepStatus collector.
    /// </summary>
    void ReplaceCreepStatus(GameEntity e,CreepStatus status){
        if(e.creepStatus.value != status) {
            e.ReplaceCreepStatus(status);
        }
    }
}
