/*
 * Keeps the creep population topped up. When a creep-respawn entity loses its Timer component,
 * this compares the live level-3, then level-2, then level-1 counts on GameController against
 * per-phase quotas. It spawns one creep if any level is below its quota, and always asks
 * TimerService for another respawn timer using the interval for the current phase.
 */
using System.Collections.Generic;
using Entitas;

public sealed class CreepRespawnSystem : ReactiveSystem<GameEntity> {

    readonly StatusContext _status;
    readonly GameContext _game;
    readonly Services _services;

    List<int> npc1Count;
    List<int> npc2Count;
    List<int> npc3Count;
    float arguments;

    public CreepRespawnSystem(Contexts contexts,Services services) : base(contexts.game) {
        this._game = contexts.game;
        this._services = services;
        this._status = contexts.status;
        npc1Count = AppFacade.DManager.DDataTableManager.GetNpcStructByID(1).countList;
        npc2Count = AppFacade.DManager.DDataTableManager.GetNpcStructByID(2).countList;
        npc3Count = AppFacade.DManager.DDataTableManager.GetNpcStructByID(3).countList;

        FishRun.BattleProxy battleProxy = AppFacade.RetrieveProxy<FishRun.BattleProxy>();

        // Quota multiplier read from table key 602 at index player count minus one, so a
        // one-player battle uses index 0.
        arguments = AppFacade.DManager.DDataTableManager.GetTime(602, battleProxy.AllPlayer.Count - 1);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Timer.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isCreepRespawn && !entity.hasTimer;
    }

    protected override void Execute(List<GameEntity> entities) {
        int gameIndex = _status.gameTimeIndex.value;
        float time = AppFacade.DManager.DDataTableManager.GetTime(601, gameIndex);

        bool canRespawn = false;
        // Each quota is the per-phase count times the multiplier, truncated. Count 10 with
        // multiplier 1.5 gives 15, so 14 live level-3 creeps triggers a spawn; a product below 1
        // gives quota 0, which a count of 0 or more never undercuts.
        if (SingletonMono<FishRun.GameController>.Instance.Creep3Count < (int)(npc3Count[gameIndex] * arguments))
        {
            canRespawn = true;
        }
        else if (SingletonMono<FishRun.GameController>.Instance.Creep2Count < (int)(npc2Count[gameIndex] * arguments))
        {
            canRespawn = true;
        }
        else if (SingletonMono<FishRun.GameController>.Instance.Creep1Count < (int)(npc1Count[gameIndex] * arguments))
        {
            canRespawn = true;
        }

        // The collected entities aren't iterated, so one Execute call spawns at most one creep.
        if (canRespawn)
        {
            _services.CreatorService.CreateCreep();
        }

        _services.TimerService.CreateCreepRespawnTimer(time);
    }
}
