/*
 * Resets per-step trigger state: entities flagged Triggered or TriggerExited lose both flags and
 * get both event lists emptied. Each such entity needs TriggerEnter and TriggerExit present.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;

/// <summary>
/// Trigger清理系统
/// </summary>
public class TriggerCleanupSystem : IExecuteSystem
{
    IGroup<GameEntity> _group;

    List<GameEntity> _buffer;

    public TriggerCleanupSystem(Contexts contexts, Services services)
    {
        _group = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.Triggered, GameMatcher.TriggerExited));
        _buffer = new List<GameEntity>();
    }

    public void Execute()
    {
        // GetEntities copies first, since clearing the flags removes entities from this group.
        foreach (var e in _group.GetEntities())
        {
            e.isTriggered = false;
            e.triggerEnter.value.Clear();
            e.isTriggerExited = false;
            e.triggerExit.value.Clear();
        }
    }
}
