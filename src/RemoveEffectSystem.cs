/*
 * Carries out requests to remove an effect by name. If the entity's effect container holds that
 * name, the effect object is returned to its pool, or destroyed when it has no pool. Its entry is
 * then dropped from the container.
 */
using Entitas;
using System;
using System.Collections.Generic;
using Debuger;
using Crystal;
using EZObjectPools;
using FishRun;

public class RemoveEffectSystem : ReactiveSystem<GameEntity> {
    readonly Contexts _contexts;
    readonly IViewService _viewService;

    public RemoveEffectSystem(Contexts contexts, Services services)
        : base(contexts.game) {
        _contexts = contexts;
        _viewService = services.ViewService;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.EffectRemoveByName);
    }

    protected override bool Filter(GameEntity entity) {
        // Entities without an effect container are not handled and keep their request component.
        return entity.hasEffectContainer;
    }

    protected override void Execute(List<GameEntity> entities) {
        
        foreach (var e in entities) {

            var name = e.effectRemoveByName.value;
            var asset = string.Format("Prefabs/Effect/{0}", e.effectRemoveByName.value);

            if (e.effectContainer.effects.ContainsKey(name)) {
                var effectGameObj = e.effectContainer.effects[name];

                //移除资源
                PooledObject pooledObj = effectGameObj.GetComponent<PooledObject>();

                if (pooledObj) {
                    // Pooled effects are recycled rather than destroyed, so the pool can reuse
                    // them.
                    pooledObj.ReCycleGameObject();
                } else {
                    UnityEngine.Object.DestroyImmediate(effectGameObj);
                }

                //移除索引
                e.effectContainer.effects.Remove(name);
            }

            // Removing the request means a later request for the same name is seen as a new
            // addition.
            e.RemoveEffectRemoveByName();
        }
    }
}
