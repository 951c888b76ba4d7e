/*
 * Creates a Farseer polygon body at the entity position from the points of the required
 * PolygonCollider2D when Init runs. Body and Collider stay null until then.
 */
using UnityEngine;
using FarseerPhysics.Dynamics;
using LockStep;
using Microsoft.Xna.Framework;
using ECMath;

[RequireComponent(typeof(PolygonCollider2D))]
public class UPolygonCollider2D : MonoBehaviour, ICollider2D
{
    private PolygonCollider2D _collider;
    private Body _body;

    public UPolygonCollider2D()
    {
    }

    public Collider2D Collider
    {
        get
        {
            return _collider;
        }
    }

    public Body Body
    {
        get
        {
            return _body;
        }
    }

    public void Init(Contexts contexts, GameEntity entity)
    {
        _collider = GetComponent<PolygonCollider2D>();
        // The points are passed as stored, without the transform's scale.
        _body = Singleton<Services>.Instance.Physics2DService.CreatePolygon(entity.position.value, _collider.points);
    }
}
