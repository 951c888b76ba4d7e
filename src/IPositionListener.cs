/// <summary>
/// Subscriber to the Position event: called with the entity and its new position each time
/// Position is added or replaced (see PositionEventSystem).
/// </summary>
public interface IPositionListener {
    void OnPosition(GameEntity entity, UnityEngine.Vector3 value);
}
