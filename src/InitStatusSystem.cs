using System.Collections.Generic;
using Entitas;
using FishRun;
using FishRun.ECS.Components.Battle;
using FishRun.ECS.Status;

public class InitStatusSystem : IInitializeSystem
{
    private readonly StatusContext _statusContext;
    private readonly List<float> _timeList;
    public InitStatusSystem(Contexts contexts)
    {
        _statusContext = contexts.status;

        _timeList = AppFacade.DManager.DDataTableManager.GetAllTimeLine(501);
    }

    public void Initialize()
    {
        _statusContext.ReplaceBattleTimeInSecond(0);
        _statusContext.ReplaceGameState(GameState.Playing);
        _statusContext.ReplaceGameTimeIndex(0);
        // Index 0 was just set, so this reads the first entry. With an empty time line this index
        // throws.
        _statusContext.ReplaceGameTime(_timeList[_statusContext.gameTimeIndex.value]);
        _statusContext.ReplaceGameTimeUniqueRound(0);
    }
}
