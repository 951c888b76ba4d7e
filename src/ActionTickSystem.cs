/*
 * Execute system that, each tick, copies every game entity that has the Buff component into a
 * reused list and walks it; the loop body does nothing with them.
 */
using System.Collections.Generic;
using Entitas;

public class ActionTickSystem : IExecuteSystem
{
    private readonly IGroup<GameEntity> _group;
    private readonly List<GameEntity> _buffer;
    private readonly Services _services;

    public ActionTickSystem(Contexts contexts, Services services)
    {

        _group = contexts.game.GetGroup(GameMatcher
                               .Buff);

        // The list is refilled by GetEntities each tick, so no new array is allocated per frame.
        _buffer = new List<GameEntity>();

        _services = services;
    }

    public void Execute()
    {
        foreach (var entity in _group.GetEntities(_buffer))
        {
        }
    }
}
