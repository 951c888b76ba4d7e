/*
 * Notifies every IPositionListener on a game entity when its Position component is added, passing
 * the entity and the position value.
 */
using Entitas;
using FishRun;
using System.Collections.Generic;

public sealed class PositionEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IPositionListener> _listenerBuffer;

    public PositionEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IPositionListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Position.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Entities lacking a PositionListener are skipped, so positions only reach views that
        // registered one.
        return entity.hasPosition && entity.hasPositionListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.position;
            // The list is copied before the loop so a listener may add or remove listeners during
            // its callback.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.positionListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPosition(e, component.value);
            }
        }
    }
}
