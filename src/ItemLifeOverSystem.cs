/*
 * Expires items when their life timer ends. It finds the item through the timer's targetId, marks
 * it dead, lowers its type's live count and stops its flashing. The lower count lets
 * ItemRespawnSystem spawn replacements.
 */
using System.Collections.Generic;
using Crystal;
using Entitas;
using FishRun;
using UnityEngine;

public sealed class ItemLifeOverSystem : ReactiveSystem<GameEntity>
{//道具存续到期销毁系统
    readonly Contexts _contexts;

    public ItemLifeOverSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Timer.Removed());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Takes only life-timer entities whose Timer has really been removed.
        return entity.isItemLife && !entity.hasTimer;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            var target = _contexts.game.GetEntityWithId(e.targetId.value);
            // If the item is already gone, the count is left unchanged.
            if (target != null)
            {
                target.isDead = true;
                SingletonMono<GameController>.Instance
                    .ItemCount[target.itemConfig.value.Id]--;
                if (target.hasView)
                {
                    var uView = target.view.value as UView;
                    uView.StopFlash();
                }
            }
        }
    }
}
