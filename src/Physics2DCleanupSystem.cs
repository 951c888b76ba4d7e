/*
 * Removes HitData2D from every entity that holds it; the buffered snapshot keeps the shrinking
 * group from disturbing the loop.
 */
using System.Collections.Generic;
using Entitas;

public class Physics2DCleanupSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer;

    public Physics2DCleanupSystem(Contexts contexts)
    {
        _group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.HitData2D));
        _buffer = new List<GameEntity>();
    }

    public void Execute()
    {
        foreach (var e in _group.GetEntities(_buffer))
        {
            e.RemoveHitData2D();
        }
    }
}
