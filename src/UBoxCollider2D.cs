/*
 * Mirrors a BoxCollider2D as a Farseer body and feeds contacts back to the entity. Init must run
 * first. It registers for the entity's destroyed event, creates a box body at the entity position
 * sized by the collider size times local scale, and subscribes to collisions only when the entity
 * has speed. Each collision stores its world normal as hit data, and on destruction the body is
 * removed through the physics service.
 */
using UnityEngine;
using FarseerPhysics.Dynamics;
using LockStep;
using ECMath;

[RequireComponent(typeof(BoxCollider2D))]
public class UBoxCollider2D : MonoBehaviour, ICollider2D, IDestroyedListener
{
    private BoxCollider2D _collider;
    private Body _body;
    private GameEntity _entity;

    public UBoxCollider2D()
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

    public Vector2 size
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
        _entity = entity;
        entity.AddDestroyedListener(this);
        _collider = GetComponent<BoxCollider2D>();
        // Size (1,2) at local scale (3,1) gives a body of (3,2). Z scale is ignored.
        var s = new Vector2(this.transform.localScale.x * size.x, this.transform.localScale.y * size.y);
        // The entity's hasSpeed flag is passed to the body, and the same flag decides the
        // collision subscription below.
        _body = Singleton<Services>.Instance.Physics2DService.CreateBox(entity.position.value, s, 0, entity.hasSpeed);

        if (entity.hasSpeed)
        {
            _body.OnCollision += OnCollision;
        }
    }

    private bool OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
    {
        Microsoft.Xna.Framework.Vector2 normal;
        normal = new Microsoft.Xna.Framework.Vector2();
        FarseerPhysics.Common.FixedArray2<Microsoft.Xna.Framework.Vector2> pos;
        pos = new FarseerPhysics.Common.FixedArray2<Microsoft.Xna.Framework.Vector2>();

        // Only the normal is kept, and the contact points are discarded.
        contact.GetWorldManifold(out normal, out pos);
        Vector2 hitNormal = new Vector2(normal.X, normal.Y);
        var eventData = new Collision2DData()
        {
            hitNormal = hitNormal
        };

        // A dead entity or one never set by Init gets no further hit data.
        if (_entity != null && !_entity.isDead)
        {
            _entity.ReplaceHitData2D(eventData);
        }

        // Returning true lets Farseer keep the contact.
        return true;
    }

    public void OnDestroyed(GameEntity entity)
    {
        // A body is only present after Init.
        if (_body != null)
        {
            Singleton<Services>.Instance.Physics2DService.DestroyBody(_body);
        }
    }
}
