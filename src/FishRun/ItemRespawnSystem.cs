/*
 * Keeps each configured item type topped up. When a respawn timer ends, it compares the live count
 * stored in GameController.ItemCount with the configured Count. It spawns at most RespawnCount of
 * the missing items and then schedules the next respawn timer.
 */
using System.Collections.Generic;
using Crystal;
using Entitas;
using FishRun;
using UnityEngine;

namespace FishRun
{
    public sealed class ItemRespawnSystem : ReactiveSystem<GameEntity>
    {//道具重生系统
        readonly Contexts _contexts;
        readonly Services _services;
        readonly IGroup<GameEntity> _items;

        public ItemRespawnSystem(Contexts contexts, Services services) : base(contexts.game)
        {
            _contexts = contexts;
            _services = services;

            _items = _contexts.game.GetGroup(GameMatcher.Item);
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Timer.Removed());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isItemRespawn && entity.hasItemConfig;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var e in entities)
            {
                var config = e.itemConfig.value;
                var num = SingletonMono<GameController>.Instance.ItemCount[config.Id];

                // For example, with Count 10, 7 alive and RespawnCount 2, the gap is 3, so 2 are
                // created and the count becomes 9.
                if (num < config.Count)
                {
                    //计算需要增加的数量
                    var subCount = config.Count - num;
                    //每轮重生数量最大值
                    subCount = Mathf.Min(subCount, config.RespawnCount);
                    //创建道具
                    _services.CreatorService.CreateItems(config, subCount);

                    // The next timer is scheduled before the count is raised. The tracked count
                    // includes the items that were just created.
                    _services.TimerService.CreateItemRespawnTimer(config);
                    SingletonMono<GameController>.Instance.ItemCount[config.Id] += subCount;
                }
                else
                {
                    // When the type is already full, a timer is still created, with 1 as its
                    // second argument, so checking continues.
                    _services.TimerService.CreateItemRespawnTimer(config, 1);
                }
            }
        }
    }
}
