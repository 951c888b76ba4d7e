/*
 * Loads an effect for each entity whose EffectName is set, through the view service.
 */
using Entitas;
using System.Collections.Generic;
using Debuger;
using Crystal;
using FishRun;

public class EffectSystem : ReactiveSystem<GameEntity> {
    readonly Contexts _contexts;
    readonly IViewService _viewService;

    public EffectSystem(Contexts contexts, Services services) : base(contexts.game) {
        _contexts = contexts;
        _viewService = services.ViewService;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.EffectName);
    }

    protected override bool Filter(GameEntity entity) {
        // Entities with the EffectTimer flag also carry an EffectName, but they are timers for
        // removal and are left to EffectTimerRemoveSystem.
        return entity.hasEffectName && !entity.isEffectTimer;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _viewService.LoadEffect(_contexts, e, e.effectName.value);
        }
    }
}
