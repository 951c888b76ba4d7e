/// <summary>
/// Subscriber to the Destroyed flag: called once with the entity when the flag is set (see
/// DestroyedEventSystem).
/// </summary>
public interface IDestroyedListener {
    void OnDestroyed(GameEntity entity);
}
