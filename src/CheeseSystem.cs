/*
 * Counts down each living cheese's delayToClear and marks it dead when the time runs out, lowering
 * GameController's cheese count. It only does this work once the accumulated fixed step time has
 * used up its OptimizeFixedTime budget.
 */
using Entitas;
using FishRun;
using LockStep;
using UnityEngine;

public sealed class CheeseSystem : IExecuteSystem
{
    readonly GameContext _gameContext;
    readonly Services _services;
    readonly IGroup<GameEntity> _group;

    private float _mTime = 0;

    public CheeseSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _services = services;

        _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Cheese));
    }

    public void Execute()
    {
        // Skips calls until the budget is used up; each run then takes OptimizeFixedTime from
        // every cheese, which roughly matches the time passed between runs.
        if (_mTime > 0)
        {
            _mTime -= LockStepConst.fixedTime;
            return;
        }

        if (_mTime <= 0)
            _mTime = LockStepConst.OptimizeFixedTime;


        var cheeses = _group.GetEntities();
        foreach (var i in cheeses)
        {
            if (i.isDead)
                continue;
            // Writes the field directly rather than calling ReplaceDelayToClear.
            i.delayToClear.value -= LockStepConst.OptimizeFixedTime;
            if (i.delayToClear.value <= 0)
            {
                i.isDead = true;
                GameController.Instance.cheeseCount--;
            }
        }
    }
}
