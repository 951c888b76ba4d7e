/*
 * At initialization, computes the cheese target for the current game time index. The target is the
 * table's max count times a factor picked by player count, truncated. It is stored as
 * GameController's cheeseCount, and that many cheeses are created.
 */
using Entitas;
using FishRes;
using FishRun;
using Structs;
using UnityEngine;
using Utility;

public class InitCheeseSystem: IInitializeSystem
{
    readonly Contexts _contexts;
    readonly Services _services;
    readonly StatusContext _status;

    public InitCheeseSystem(Contexts contexts, Services services)
    {
        _contexts = contexts;
        _services = services;
        _status = contexts.status;
    }

    public void Initialize()
    {
        FishRun.BattleProxy battleProxy = AppFacade.RetrieveProxy<FishRun.BattleProxy>();
        float arguments = AppFacade.DManager.DDataTableManager.GetTime(603, battleProxy.AllPlayer.Count - 1);
        int gameTimeIndex = _status.gameTimeIndex.value;
        int maxCheeseCount = Mathf.RoundToInt(AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.奶酪总数, gameTimeIndex));
        GameController.Instance.cheeseCount = (int)(maxCheeseCount * arguments);
        _services.CreatorService.CreateCheeses((int)(maxCheeseCount * arguments));
        // Starts the first respawn timer; its expiry drives CheeseRespawnSystem, which then
        // schedules each next one.
        Singleton<Services>.Instance.TimerService.CreateCheeseRespawnTimer(AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.奶酪刷新时间, gameTimeIndex));
    }
}
