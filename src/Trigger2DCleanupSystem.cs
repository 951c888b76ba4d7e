/*
 * Resets per-step trigger state: every entity flagged Triggered or TriggerExited has both flags
 * cleared and its enter and exit lists emptied.
 */
using System.Collections.Generic;
using Entitas;

public class Trigger2DCleanupSystem : IExecuteSystem
{
    private readonly IGroup<GameEntity> _group;
    private readonly List<GameEntity> _buffer;

    public Trigger2DCleanupSystem(Contexts contexts, Services services)
    {
        _group = contexts.game.GetGroup(GameMatcher.AnyOf(
            GameMatcher.Triggered,
            GameMatcher.TriggerExited
        ));
        _buffer = new List<GameEntity>();
    }

    public void Execute()
    {
        foreach (var e in _group.GetEntities(_buffer))
        {
            // Both lists are read whichever flag put the entity in the group, so each such entity
            // needs TriggerEnter and TriggerExit components; clearing the flags drops it from the
            // group, which the buffered snapshot tolerates.
            e.isTriggered = false;
            e.triggerEnter.value.Clear();
            e.isTriggerExited = false;
            e.triggerExit.value.Clear();
        }
    }
}
