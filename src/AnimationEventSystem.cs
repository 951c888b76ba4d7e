/*
 * Calls every IAnimationListener stored on a game entity when its Animation component is added,
 * passing the entity and the animation value; Filter skips entities with no listener list.
 */
using Entitas;
using FishRun;
using System.Collections.Generic;

public sealed class AnimationEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IAnimationListener> _listenerBuffer;

    public AnimationEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IAnimationListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Animation.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasAnimation && entity.hasAnimationListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.animation;
            // Listeners are copied into a reused buffer first, so a listener that edits the
            // entity's list during its callback does not break the loop.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.animationListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnAnimation(e, component.value);
            }
        }
    }
}
