/*
 * Once the fixed step time adds up to 1, this lowers the score of every living entity with a Score
 * component by the configured energyReduce.
 */
using System.Collections.Generic;
using Entitas;
using FishRun;
using FishRun.Utils;
using LockStep;
using UnityEngine;

public class CharacterReduceScoreSystem : IExecuteSystem
{
    private readonly GameContext _gameContext;
    private readonly Services _services;

    private readonly IGroup<GameEntity> _group;
    private readonly List<GameEntity> _buffer;

    private bool _isReduce = false;
    private DPlayerStruct _playerStruct;

    private BattleProxy _battleProxy;

    private float _time = 1;

    private List<GameEntity> _creepList = new List<GameEntity>();

    public CharacterReduceScoreSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _services = services;

        _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Score));
        _buffer = new List<GameEntity>();
        _battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    public void Execute()
    {
        // Leftover time is dropped on reset, e.g. with fixedTime 0.3 the timer goes 0.7, 0.4, 0.1,
        // -0.2 and then back to 1, so a reduction happens every fourth call.
        _time -= LockStepConst.fixedTime;
        if (_time <= 0)
        {
            _time = 1;
            _isReduce = true;
        }
        //减分
        if (_isReduce)
        {
            foreach (var item in _group.GetEntities(_buffer))
            {
                if (item.isDead)
                    continue;

                float score = item.score.value - (int)_playerStruct.energyReduce;
                // energyReduce is truncated to an int first, e.g. 2.7 takes 2 points each time.
                item.ReplaceScore(item.score.value - (int)_playerStruct.energyReduce);
            }
            _isReduce = false;
        }
    }
}
