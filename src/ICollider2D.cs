using UnityEngine;

/// <summary>
/// A 2-D collider script on a view (UBoxCollider2D, UPolygonCollider2D): Init binds it to its
/// entity and builds its physics body, Collider is the Unity collider it wraps.
/// </summary>
public interface ICollider2D
{
    Collider2D Collider { get; }

    void Init(Contexts contexts, GameEntity entity);
}
