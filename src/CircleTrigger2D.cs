/*
 * Builds a layer bitmask for the required CircleCollider2D and prepares an entity for 2D trigger
 * events. InitTrigger caches the collider, ORs one bit per serialized layer into the mask and adds
 * empty enter and exit lists.
 */
using UnityEngine;
using System.Collections.Generic;
using ECMath;

[RequireComponent(typeof(CircleCollider2D))]
public class CircleTrigger2D : MonoBehaviour, ITrigger2D
{
    private CircleCollider2D _collider;
    [SerializeField]
    private EnumLayer[] _layers;
    private int _checkedLayer;

    public CircleTrigger2D()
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
        _collider = GetComponent<CircleCollider2D>();
        if (_layers.Length > 0)
        {
            foreach (var l in _layers)
            {
                _checkedLayer = (1 << (byte)l) | _checkedLayer;
            }
        }

        // Only the enter and exit lists are added here, with no raw data or record components.
        entity.AddTriggerEnter(new List<TriggerData>());
        entity.AddTriggerExit(new List<TriggerData>());
    }
}
