/*
 * Turns the required BoxCollider into an overlap trigger that only checks chosen layers.
 * InitTrigger must run first. It caches the collider, folds the serialized layers into a bitmask
 * and gives the entity empty raw data, record, enter and exit containers. Overlap then scales the
 * collider size, halves it into half extents and asks the physics service for a rotated box query
 * limited to that mask.
 */
using UnityEngine;
using System.Collections.Generic;
using ECMath;

[RequireComponent(typeof(BoxCollider))]
public class BoxTrigger : MonoBehaviour, ITrigger
{
    private BoxCollider _collider;
    [SerializeField]
    private EnumLayer[] _layers;

    private int _checkedLayer;

    public BoxTrigger()
    {

    }

    protected Vector3 size
    {
        get
        {
            return _collider.size;
        }

        set
        {
            _collider.size = value;
        }
    }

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
        _collider = GetComponent<BoxCollider>();
        if (_layers.Length > 0)
        {
            foreach (var l in _layers)
            {
                // Each layer sets its own bit, so layers 8 and 9 add 256 | 512 = 768. The bits are
                // ORed into any value already set through CheckedLayer, and a repeated layer
                // changes nothing.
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
        // Size times scale gives the full extents and halving gives half extents: size (2,2,2) at
        // scale (1,3,1) becomes (1,3,1).
        var s = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
        return physicsService.OverlapBox(position, s, results, rot, CheckedLayer);
    }
}
