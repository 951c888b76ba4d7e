using UnityEngine;

/// <summary>
/// A 3-D trigger script on a view (BoxTrigger, SphereTrigger). CheckedLayer is the layer mask
/// it tests; InitTrigger adds the entity's trigger bookkeeping once; Overlap fills results with
/// the colliders inside the trigger placed at the given pose.
/// </summary>
public interface ITrigger
{
    int CheckedLayer { get; set; }

    void InitTrigger(Contexts contexts, GameEntity entity);

    int Overlap(Vector3 position, Vector3 scale, Quaternion rot, Collider[] results, IPhysicsService physicsService);
}
