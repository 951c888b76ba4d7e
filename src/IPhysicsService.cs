using UnityEngine;

/// <summary>
/// The 3-D physics queries the battle systems and triggers run (PhysicsService wraps Unity's
/// non-allocating queries). Each returns how many entries of the caller's array it filled.
/// </summary>
public interface IPhysicsService
{
    int BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results, Quaternion orientation, float maxDistance, int layerMask);

    int OverlapBox(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int layerMask);

    int OverlapSphere(Vector3 position, float radius, Collider[] results, int layerMask);
}
