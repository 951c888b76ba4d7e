/*
 * Exposes the required BoxCollider to the ECS side. Init caches it and gives the entity an empty
 * hit record list, and Collider returns null until Init has run.
 */
using UnityEngine;
using System.Collections.Generic;
using ECMath;

[RequireComponent(typeof(BoxCollider))]
public class UBoxCollider : MonoBehaviour, ICollider
{
    private BoxCollider _collider;

    public UBoxCollider()
    {
    }

    public Collider Collider
    {
        get
        {
            return _collider;
        }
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

    public void Init(Contexts contexts, GameEntity entity)
    {
        _collider = GetComponent<BoxCollider>();
        entity.AddHitRecords(new List<GameEntity>());
    }
}
