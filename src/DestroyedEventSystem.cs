/*
 * Calls each IDestroyedListener on a game entity once the Destroyed flag is added to it; unlike
 * the other event systems it passes only the entity, since Destroyed carries no value.
 */
using Entitas;
using System.Collections.Generic;

public sealed class DestroyedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IDestroyedListener> _listenerBuffer;

    public DestroyedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IDestroyedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Destroyed.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isDestroyed && entity.hasDestroyedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            // The buffer copy lets a listener unsubscribe itself mid-callback without altering the
            // list being looped over.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.destroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}
