using Entitas;
using FishRun;
using System.Collections.Generic;

public sealed class RotationEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IRotationListener> _listenerBuffer;

    public RotationEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IRotationListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // A replace counts as an add, so every new rotation is collected; listeners get the
        // latest value once per execute.
        return context.CreateCollector(GameMatcher.Rotation.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasRotation && entity.hasRotationListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.rotation;
            _listenerBuffer.Clear();
            // The copy lets a listener subscribe or unsubscribe while it is being notified.
            _listenerBuffer.AddRange(e.rotationListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRotation(e, component.value);
            }
        }
    }
}
