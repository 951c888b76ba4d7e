/*
 * Thin IPhysicsService wrapper over Unity's non-allocating 3D queries. Each method returns the
 * number of hits written into the caller's array, which caps how many are reported. The box and
 * sphere queries include trigger colliders, and the raycast uses the project's default trigger
 * setting.
 */
using Entitas;
using UnityEngine;

public class PhysicsService : Service, IPhysicsService
{
    public PhysicsService(Contexts contexts) : base(contexts) { }

    /// <summary>
    /// halfExtents are half sizes, so a 2×2×2 box is passed as (1, 1, 1).
    /// </summary>
    public int BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results, Quaternion orientation, float maxDistance, int layerMask)
    {
        return Physics.BoxCastNonAlloc(center, halfExtents, direction, results, orientation, maxDistance, layerMask, QueryTriggerInteraction.Collide);
    }

    public int OverlapBox(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int layerMask)
    {
        return Physics.OverlapBoxNonAlloc(center, halfExtents, results, orientation, layerMask, QueryTriggerInteraction.Collide);
    }

    public int OverlapSphere(Vector3 position, float radius, Collider[] results, int layerMask)
    {
        return Physics.OverlapSphereNonAlloc(position, radius, results, layerMask, QueryTriggerInteraction.Collide);
    }

    public int RaycastAll(Vector3 origin, Vector3 dir, RaycastHit[] results, float maxDist, int LayerMask)
    {
        return Physics.RaycastNonAlloc(origin, dir, results, maxDist, LayerMask);
    }
}
