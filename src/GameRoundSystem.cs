/*
 * Runs whenever the status context's gameTimeUniqueRound component is added or replaced, and reads
 * the round number from that unique component. For living characters it swaps the round effect and
 * turns the axe on in every round after 0. On any nonzero round it sets the three creep
 * first-arrival flags again, so each creep type's sound plays once more.
 */
using Entitas;
using System.Collections.Generic;
using FishRun;

public class GameRoundSystem : ReactiveSystem<StatusEntity>
{
    readonly StatusContext _status;
    private readonly IGroup<GameEntity> _players;
    private readonly IGroup<GameEntity> _npcs;
    private readonly DPlayerStruct _playerStruct;

    public GameRoundSystem(Contexts contexts, Services services) : base(contexts.status )
    {
        var game = contexts.game;
        _players = game.GetGroup(GameMatcher.Character);
        _npcs = game.GetGroup(GameMatcher.Creep);
        _status = contexts.status;
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    protected override void Execute(List<StatusEntity> entities)
    {
        int currentRound = _status.gameTimeUniqueRound.value;
        // Effects change only when RoundEffect has an entry for this round. In round 2, entry 1 is
        // queued for removal by name and entry 2 is set.
        if (_playerStruct.RoundEffect.Count > currentRound && currentRound >= 0)
        {
            foreach (var e in _players)
            {
                if (e.isDead) continue;
                if (currentRound > 0)  e.AddEffectRemoveByName(_playerStruct.RoundEffect[currentRound - 1]);
                e.ReplaceEffectName(_playerStruct.RoundEffect[currentRound]);
            }
        }

        foreach (var e in _players)
        {
            if (e.isDead ) continue;
            // The axe is off only in round 0. ReplaceAxe runs only when the state differs, so no
            // needless replace event fires.
            bool newAxeState = currentRound > 0;
            if(e.axe.value != newAxeState) e.ReplaceAxe( newAxeState );
        }

        if (currentRound != 0)
        {
            SingletonMono<GameController>.Instance.IsFirstLang = true;
            SingletonMono<GameController>.Instance.IsFirstBaoZi = true;
            SingletonMono<GameController>.Instance.IsFirstShiZi = true;
        }
    }

    /// <summary>
    /// Every collected entity passes. Execute uses the unique round value, not the entity list.
    /// </summary>
    protected override bool Filter(StatusEntity entity)
    {
        return true;
    }

    protected override ICollector<StatusEntity> GetTrigger(IContext<StatusEntity> context)
    {
        return context.CreateCollector(StatusMatcher.GameTimeUniqueRound);
    }
}
