/*
 * Reacts when an entity gains the Dead flag. For non-player characters and creeps it only starts
 * the death animation and leaves them alive. For a character it also reports the owner's final
 * score and alive status. Every other dead entity has its buffs expired and is flagged Destroyed,
 * which DestroySystem then removes.
 */
using Entitas;
using System.Collections.Generic;
using Debuger;
using Crystal;
using FishRun;
using FishRun.Utils;

public class DieSystem : ReactiveSystem<GameEntity> {
    readonly Services _services;
    readonly Contexts _contexts;

    public DieSystem(Contexts contexts, Services services) : base(contexts.game) {
        _services = services;
        _contexts = contexts;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Dead);
    }

    protected override bool Filter(GameEntity entity) {
        return true;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            
            if (!e.isPlayer) {
                if (e.isCharacter) {
                    //如果是玩家
                    if (e.hasOwner) {
                        // Detaches the dead character from its owner, then stores the mana it had
                        // as that player's score.
                        e.owner.value.RemoveControlledCharacter();
                        var battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
                        battleProxy.SetScore(e.owner.value.playerId.value, e.mana.value);

                        var Playeralive = new PlayerAliveVO() {
                            playerId = e.owner.value.playerId.value,
                            isAlive = false
                        };

                        AppFacade.SendNotification("Battle.PlayerAliveStatus", Playeralive);
                    }

                    BattleUtils.ReplaceAinmatorMotion(e, AnimatorMotionType.Die, true);
                    // Characters skip the buff cleanup and the Destroyed flag below.
                    continue;
                    
                } else if (e.isCreep) {
                    BattleUtils.ReplaceAinmatorMotion(e,AnimatorMotionType.Die,true);
                    continue;
                }
            }

            // Marks each buff as expired rather than removing it from the container.
            if (e.hasBuffContainer&&e.buffContainer.value.Count>0)
            {
                foreach (var buff in e.buffContainer.value)
                {
                    buff.Value.isExpired = true;
                }
            }
            e.isDestroyed = true;
        }

    }
}
