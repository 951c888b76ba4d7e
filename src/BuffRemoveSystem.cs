/*
 * Reactive system that collects game entities which gain the Expired component and passes each one
 * that is still both a buff and expired to the buff service's removal handler, with true.
 */
using System.Collections.Generic;
using Entitas;

public sealed class BuffRemoveSystem : ReactiveSystem<GameEntity>
{
    private readonly Contexts _contexts;
    private readonly Services _services;

    public BuffRemoveSystem(Contexts contexts, Services services) : base(contexts.game)
    {
        _contexts = contexts;
        _services = services;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Expired);
    }

    protected override bool Filter(GameEntity entity)
    {
        // Both flags are checked again because an entity's components may change between being
        // collected and this system running.
        return entity.isBuff && entity.isExpired;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            _services.BuffService.OnBuffRemove(entity, true);
        }
    }
}
