using UnityEngine;

/// <summary>
/// A 3-D collider script on a view (UBoxCollider): Init binds it to its entity once, Collider is
/// the Unity collider it wraps.
/// </summary>
public interface ICollider
{
    Collider Collider { get; }

    void Init(Contexts contexts, GameEntity entity);
}
