/*
 * Collects item entities when they gain the Dead flag. The collected list is handed to an Execute
 * with an empty body.
 */
using Entitas;
using System.Collections.Generic;
using Debuger;
using Crystal;
using FishRun;
using UnityEngine;

public class ItemCountdownSystem : ReactiveSystem<GameEntity>
{//道具倒计时更新系统
    readonly Contexts _contexts;

    public ItemCountdownSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Dead.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Checks the flag again because it may have been cleared after the entity was collected.
        return entity.isItem && entity.isDead;
    }

    protected override void Execute(List<GameEntity> entities)
    {
    }
}
