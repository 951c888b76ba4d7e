using System.Collections.Generic;
using Entitas;
using FishRun;
using FishRun.ECS.Components.Battle;
using FishRun.ECS.Status;

public class GameTimeSystem : ReactiveSystem<StatusEntity> {

    readonly StatusContext _status;
    readonly GameContext _game;
    readonly Services _services;
    readonly MapStruct _mapStruct;
    readonly List<float> _timeList;
    readonly IGroup<GameEntity> _group;
    public GameTimeSystem(Contexts contexts, Services services) : base(contexts.status)
    {
        _status = contexts.status;
        _game = contexts.game;
        _services = services;
        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
        _timeList = AppFacade.DManager.DDataTableManager.GetAllTimeLine(501);
        _group = contexts.game.GetGroup(GameMatcher.Trap);
    }

    protected override void Execute(List<StatusEntity> entities)
    {
        int timeIndex = _status.gameTimeIndex.value;
        float nowTime = _status.gameTime.value;
        int timeIndex1 = _status.gameTimeUniqueRound.value;

        // Only an expired countdown advances the index. Other GameTime changes pass through with
        // no effect.
        if (nowTime <= 0)
        {
            timeIndex++;
            // With three entries, index 2 advancing to 3 wraps to 0 and raises the round by one.
            if (_timeList.Count <= timeIndex)
            {
                timeIndex = 0;
                timeIndex1++;
                _status.ReplaceGameTimeUniqueRound(timeIndex1);
            }
            _status.ReplaceGameTimeIndex(timeIndex);
            // The new duration is written to the component field directly rather than through
            // ReplaceGameTime, so this write does not raise a change event of its own.
            _status.gameTime.value = _timeList[timeIndex];
        }
    }
    protected override bool Filter(StatusEntity entity)
    {
        return true;
    }

    protected override ICollector<StatusEntity> GetTrigger(IContext<StatusEntity> context)
    {
        return context.CreateCollector(StatusMatcher.GameTime);
    }
}
