/*
 * Drains mana from every entity that has Mana and the Character flag once per accumulated second
 * of lock-step time. The amount grows with the game's unique round counter, up to a ceiling.
 */
using Entitas;
using Config;
using Debuger;
using Crystal;
using FishRun;
using LockStep;
using UnityEngine;

public class DecreaseManaSystem : IExecuteSystem {
    readonly IGroup<GameEntity> _players;
    readonly GameContext _game;
    readonly Services _services;
    private float _time;
    private readonly DPlayerStruct _playerStruct;
    /// <summary>
    /// The interval, in lock-step seconds, between drains.
    /// </summary>
    private float _excTime = 1;
    StatusContext _status;
    public DecreaseManaSystem(Contexts contexts, Services services) {
        _game = contexts.game;
        _services = services;
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        _players = _game.GetGroup(GameMatcher.AllOf(GameMatcher.Mana, GameMatcher.Character));
        _status = contexts.status;
    }

    /// <summary>
    /// Keeps the amount from the most recent drain between calls.
    /// </summary>
    float reduce;
    public void Execute() {
        _time += LockStepConst.fixedTime;
        if (_time < _excTime)
            return;
        else {
            // Subtracting keeps the leftover time. For example, with a fixed step of 0.3 the
            // fourth step reaches 1.2, drains once and carries 0.2 forward.
            _time -= _excTime;
            float uniqueRound = _status.gameTimeUniqueRound.value * DGameUtil.GetChange(813);
            // Clamps the round-based extra to the ceiling value from the same table.
            if (uniqueRound > DGameUtil.GetChange(814))
                uniqueRound = DGameUtil.GetChange(814);
            reduce=_playerStruct.energyReduce+uniqueRound;
            foreach (var e in _players.GetEntities()) {
                _services.PropertyService.ManaChange(e, -reduce);
            }
        }
    }
}
