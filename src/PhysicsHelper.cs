/*
 * Gives post-collision velocities: the detector's movement bounces off the hit normal, the
 * target's movement is unchanged, and a missing Movement yields zero.
 */
using UnityEngine;

public class PhysicsHelper
{
    /// <summary>
    /// 计算碰撞
    /// </summary>
    public static void CalculateCollision(GameEntity detector, GameEntity target, CollisionData hit, out Vector3 detectorSpeed, out Vector3 targetSpeed)
    {
        detectorSpeed = targetSpeed = Vector3.zero;
        if (detector.hasMovement)
        {
            Vector3 s = Vector3.Project(detector.movement.value, hit.hitNormal);
            Vector3 p = detector.movement.value - s;
            // Movement (3,-2,0) on normal (0,1,0) becomes (3,2,0).
            detectorSpeed = p - s;
        }
        if (target.hasMovement)
        {
            targetSpeed = target.movement.value;
        }
    }
}
