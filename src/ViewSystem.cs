/*
 * Loads an entity's visual whenever its Asset component is added or replaced, passing the
 * contexts, the entity and the asset string to the view service.
 */
using Entitas;
using System.Collections.Generic;

public class ViewSystem : ReactiveSystem<GameEntity>
{
    readonly Contexts _contexts;
    readonly IViewService _viewService;

    public ViewSystem(Contexts contexts, Services services) : base(contexts.game)
    {
        _contexts = contexts;
        _viewService = services.ViewService;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Asset);
    }

    protected override bool Filter(GameEntity entity)
    {
        // Collected entities may have lost Asset before Execute runs, so they are filtered again.
        return entity.hasAsset;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            _viewService.LoadAsset(_contexts, e, e.asset.value);
        }
    }
    
}
