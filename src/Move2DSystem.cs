/*
 * Each step, turns each live entity that has mass, a move direction and a speed into a movement
 * vector; an entity that has lost control is pushed by its hit direction, and any other one goes
 * through Move.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using LockStep;
using Designs;

public class Move2DSystem : IExecuteSystem
{
    private readonly GameContext _gameContext;
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer;

    public Move2DSystem(Contexts contexts)
    {
        _gameContext = contexts.game;
        _group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Mass, GameMatcher.MoveDir, GameMatcher.Speed));
        _buffer = new List<GameEntity>();
    }

    public void Execute()
    {
        foreach (var entity in _group.GetEntities(_buffer))
        {
            if (entity.isDead)
            {
                continue;
            }
            if (entity.isLostControl)
            {
                OutOfControl(entity);
            }
            else
            {
                Move(entity);
            }
        }
    }

    private void OutOfControl(GameEntity entity)
    {
        var hitDir = entity.hitDir.value;
        // As in MoveSystem, hitDir is speed times direction, so only the fixed step is applied.
        var newMovement = (Vector3)hitDir * LockStepConst.fixedTime;
        // Casting the 2D hitDir to Vector3 yields (x, y, 0), so this push lies on the x-y plane,
        // whereas MoveSystem maps the same field onto x and z.
        entity.ReplaceMovement(newMovement);
    }

    private void Move(GameEntity entity)
    {
    }
}
