/*
 * Removes Timer from each entity whose value fell below zero and marks that entity destroyed;
 * Timer.Removed collectors in the cheese and trap systems react to this.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// 计时器移除系统
/// </summary>
public sealed class RemoveTimersSystem : IExecuteSystem {
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer;

    public RemoveTimersSystem(Contexts contexts) {
        _group = contexts.game.GetGroup(GameMatcher.Timer);
        _buffer = new List<GameEntity>();
    }

    public void Execute()
    {
        // Uses a buffered copy, since removing Timer takes entities out of this group.
        foreach (var e in _group.GetEntities(_buffer))
        {
            if (e.timer.value < 0)
            {
                e.RemoveTimer();
                e.isDestroyed = true;
            } 
        }
    }
}
