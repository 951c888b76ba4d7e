/// <summary>
/// Subscriber to the Animation event: called with the entity and its new motion flags each time
/// Animation is added or replaced (see AnimationEventSystem).
/// </summary>
public interface IAnimationListener {
    void OnAnimation(GameEntity entity, FishRun.AnimatorMotionType value);
}
