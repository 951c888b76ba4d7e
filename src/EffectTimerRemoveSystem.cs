/*
 * When an effect timer entity loses its Timer, puts a removal request for the effect's name on the
 * entity referenced by targetId. RemoveEffectSystem carries out that request.
 */
using Config;
using System.Collections.Generic;
using Entitas;
using Debuger;
using Crystal;
using FishRun;

public sealed class EffectTimerRemoveSystem : ReactiveSystem<GameEntity> {
    readonly Contexts _contexts;
    readonly Services _services;

    public EffectTimerRemoveSystem(Contexts contexts, Services services) : base(contexts.game) {
        _contexts = contexts;
        _services = services;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Timer.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // The entity is checked again because it may have been given a new Timer between
        // collection and Execute.
        return entity.isEffectTimer && !entity.hasTimer && entity.hasEffectName;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var owner = _contexts.game.GetEntityWithId(e.targetId.value);
            // If the target is gone, nothing happens.
            if (owner != null) {
                var name = e.effectName.value;
                owner.ReplaceEffectRemoveByName(name);
            }
        }
    }
}
