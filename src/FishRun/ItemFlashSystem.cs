/*
 * Starts an item's flashing when its flash timer ends. The timer entity, marked with ItemFlash,
 * names the item through targetId. The item is then flagged ItemFlash and its UView begins
 * flashing.
 */
using System.Collections.Generic;
using Crystal;
using Entitas;
using FishRun;
using Timer;
using UnityEngine;

namespace FishRun
{//道具闪烁系统
    public class ItemFlashSystem : ReactiveSystem<GameEntity>
    {
        private readonly GameContext _game;
        private readonly Services _services;
        private readonly IGroup<GameEntity> _Items;


        public ItemFlashSystem(Contexts contexts, Services service):base(contexts.game)
        {
            _game = contexts.game;
            _services = service;

            _Items = _game.GetGroup(GameMatcher.AllOf(GameMatcher.Item, GameMatcher.Timer)
                .NoneOf(GameMatcher.ItemFlash));
        }

        protected override bool Filter(GameEntity entity)
        {
            // Takes only entities that carry the ItemFlash flag and whose Timer is really gone.
            return entity.isItemFlash && !entity.hasTimer;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Timer.Removed());
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var e in entities)
            {
                var target = _game.GetEntityWithId(e.targetId.value);
                
                    // The flag check keeps StartFlash from being called twice on an item that is
                    // already flashing.
                    if (target != null&&!target.isItemFlash)
                    {
                    target.isItemFlash = true;
                        if (target.hasView)
                        {
                            // The view is assumed to be a UView. Any other view type gives null
                            // here.
                            var uView = target.view.value as UView;
                            uView.StartFlash();
                        }
                    }
            }
        }
    }
}
