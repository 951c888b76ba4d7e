/// <summary>
/// Subscriber to the Rotation event: called with the entity and its new rotation each time
/// Rotation is added or replaced (see RotationEventSystem).
/// </summary>
public interface IRotationListener {
    void OnRotation(GameEntity entity, UnityEngine.Quaternion value);
}
