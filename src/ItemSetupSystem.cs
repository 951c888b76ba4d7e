/*
 * Creates the starting items and, for each item that receives an ItemConfig, sets up its life and
 * flash timers. Initialize creates StartCount items for every config with a positive Count,
 * records that count in GameController.ItemCount and starts a respawn timer. The reactive part
 * then gives each configured item a timer-driven end of life.
 */
using System;
using System.Collections.Generic;
using Config;
using Crystal;
using Entitas;
using FishRun;

public class ItemSetupSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    readonly Contexts _contexts;
    readonly Services _service;

    public ItemSetupSystem(Contexts contexts, Services services) : base(contexts.game)
    {
        _contexts = contexts;
        _service = services;
    }

    public void Initialize() {

        var configs = AppFacade.DManager.DDataTableManager.GetConfig<ItemConfig>().ItemConfigs();
        foreach (var struc in configs.Values)
        {
            // Configs with a Count of zero or less get no items, no count entry and no respawn
            // timer.
            if (struc.Count <= 0) continue;

            _service.CreatorService.CreateItems(struc, struc.StartCount);
            SingletonMono<GameController>.Instance.ItemCount[struc.Id] = struc.StartCount;

            // This timer comes from the Services singleton rather than the instance passed to the
            // constructor.
            Singleton<Services>.Instance.TimerService.CreateItemRespawnTimer(struc);
        }
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.ItemConfig);
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasItemConfig && entity.isItem;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {

            #region TimerEvent相关

            var config = e.itemConfig.value;

            // An item whose LifeTime is zero or less never expires and never flashes.
            if (config.LifeTime > 0)
            {
                _service.TimerService.CreateItemLifeTimer(e.id.value, config.LifeTime);

                // Flashing starts FlashTime before the end. For example, LifeTime 30 and FlashTime
                // 5 give a flash timer of 25. If FlashTime is at least LifeTime, no flash timer is
                // made.
                if (config.FlashTime > 0&& config.LifeTime - config.FlashTime>0)
                {
                    _service.TimerService.CreateItemFlashTimer(e.id.value, config.LifeTime - config.FlashTime);

                }
            }
            #endregion
        }
    }
}
