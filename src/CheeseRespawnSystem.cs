/*
 * Refills cheese whenever a cheese-respawn timer entity loses its Timer, which happens once
 * RemoveTimersSystem finds it expired. Each run raises the cheese count to a target for the
 * current game time index and then starts a new respawn timer, so the refill repeats throughout
 * the match.
 */
using System.Collections.Generic;
using Entitas;
using FishRes;
using FishRun;
using Structs;
using UnityEngine;
using Utility;

public sealed class CheeseRespawnSystem : ReactiveSystem<GameEntity>
{
    readonly GameContext _game;
    readonly Services _services;
    readonly IGroup<GameEntity> _stars;
    readonly StatusContext _status;

    /// <summary>
    /// Factor from table 603, chosen by player count minus one and read once at construction.
    /// </summary>
    private float arguments;
    public CheeseRespawnSystem(Contexts contexts, Services services) : base(contexts.game)
    {
        _game = contexts.game;
        _services = services;
        _status = contexts.status;
        FishRun.BattleProxy battleProxy = AppFacade.RetrieveProxy<FishRun.BattleProxy>();
        arguments = AppFacade.DManager.DDataTableManager.GetTime(603, battleProxy.AllPlayer.Count -1);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Timer.Removed());
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isCheeseRespawn && !entity.hasTimer;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        int gameTimeIndex = _status.gameTimeIndex.value;
        if(GameController.Instance.cheeseCount <0)
        {
            GameController.Instance.cheeseCount = 0;
        }
        int maxCheeseCount = Mathf.RoundToInt(AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.奶酪总数, gameTimeIndex));
        // The target is max times factor, truncated. For example, max 10 with factor 0.5 and count
        // 3 gives target 5 and creates 2, while count 6 creates none and stays 6.
        int needToCreateCheese = (int)(maxCheeseCount * arguments) - GameController.Instance.cheeseCount;
        if (needToCreateCheese > 0)
        {
            _services.CreatorService.CreateCheeses(needToCreateCheese);
            GameController.Instance.cheeseCount = (int)(maxCheeseCount * arguments);
        }
        Singleton<Services>.Instance.TimerService.CreateCheeseRespawnTimer(AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.奶酪刷新时间, gameTimeIndex));

    }
}
