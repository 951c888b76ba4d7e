/*
 * Turns the required SphereCollider into an overlap trigger that only checks chosen layers.
 * InitTrigger caches the collider, ORs one bit per serialized layer into the mask and attaches
 * empty raw data, record, enter and exit containers to the entity. Overlap, which needs
 * InitTrigger first, asks the physics service for a sphere of the collider's radius within that
 * mask.
 */
using UnityEngine;
using System.Collections.Generic;
using ECMath;

[RequireComponent(typeof(SphereCollider))]
public class SphereTrigger : MonoBehaviour, ITrigger
{
    private SphereCollider _collider;
    [SerializeField]
    private EnumLayer[] _layers;

    private int _checkedLayer;

    public SphereTrigger()
    {

    }

    protected float radius
    {
        get
        {
            return _collider.radius;
        }

        set
        {
            _collider.radius = value;
        }
    }

    /// <summary>
    /// 检测的Layer
    /// </summary>
    public int CheckedLayer
    {
        get
        {
            return _checkedLayer;
        }

        set
        {
            _checkedLayer = value;
        }
    }

    public void InitTrigger(Contexts contexts, GameEntity entity)
    {
        _collider = GetComponent<SphereCollider>();
        if (_layers.Length > 0)
        {
            foreach (var l in _layers)
            {
                // Layer 3 adds bit 8. Bits are ORed into any mask already set, and a repeated
                // layer changes nothing.
                _checkedLayer = (1 << (byte)l) | _checkedLayer;
            }
        }
  
        entity.AddRawTriggerData(new List<TriggerData>());
        entity.AddTriggerRecord(new Dictionary<int, TriggerData>());
        entity.AddTriggerEnter(new List<TriggerData>());
        entity.AddTriggerExit(new List<TriggerData>());
    }

    public int Overlap(Vector3 position, Vector3 scale, Quaternion rot, Collider[] results, IPhysicsService physicsService)
    {
        // Scale and rotation are ignored here, so the query uses the collider's unscaled radius.
        return physicsService.OverlapSphere(position, radius, results, CheckedLayer);
    }
}
