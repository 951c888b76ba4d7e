/*
 * Notifies every ILayerListener on a game entity when its Layer component is added, handing over
 * the entity and the new layer value.
 */
using Entitas;
using FishRun;
using System.Collections.Generic;

public sealed class LayerEventSystem : ReactiveSystem<GameEntity> {

    readonly List<ILayerListener> _listenerBuffer;

    public LayerEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<ILayerListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Layer.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Rechecks both components because the entity may have lost either one between collection
        // and Execute.
        return entity.hasLayer && entity.hasLayerListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.layer;
            // The copy guards against listeners editing the list mid-loop.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.layerListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnLayer(e, component.value);
            }
        }
    }
}
