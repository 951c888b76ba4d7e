/*
 * Keeps a Farseer world with zero gravity for creating, removing and stepping static or dynamic
 * bodies. The cast and overlap methods query Unity's own Physics2D scene instead, so they do not
 * see Farseer bodies.
 */
using Entitas;
using UnityEngine;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Common;
using FarseerPhysics.Factories;

public class Physics2DService : Service
{
    World _world;

    public Physics2DService(Contexts contexts) : base(contexts) 
    {
        _world = new World(Microsoft.Xna.Framework.Vector2.Zero); 
    }

    /// <summary>
    /// size is the full size and is halved for CreateRectangle: size (2, 1) gives a box from -1 to
    /// 1 by -0.5 to 0.5. rot goes to Farseer, which uses radians. Dynamic boxes are Cat1 and
    /// collide only with Cat2, while static shapes are Cat2.
    /// </summary>
    public Body CreateBox(UnityEngine.Vector2 pos, UnityEngine.Vector2 size, float rot, bool isDynamic = false)
    {
        var bodytype = BodyType.Static;
        if(isDynamic)
        {
            bodytype = BodyType.Dynamic;
        }
        var body = new Body(_world, new Microsoft.Xna.Framework.Vector2(pos.x, pos.y), rot, bodytype);
        Vertices vertices = PolygonTools.CreateRectangle(size.x / 2, size.y / 2);
        var fixture = FixtureFactory.AttachPolygon(vertices, 1f, body);
        if (isDynamic)
        {
            fixture.CollisionCategories = Category.Cat1;
            fixture.CollidesWith = Category.Cat2;
        }
        else
        {
            fixture.CollisionCategories = Category.Cat2;
        }
        return body;
    }

    /// <summary>
    /// Points are local vertices around pos, and pos.z is dropped. The body is static Cat2, so
    /// dynamic boxes made by CreateBox collide with it.
    /// </summary>
    internal Body CreatePolygon(UnityEngine.Vector3 pos, UnityEngine.Vector2[] points)
    {
        var body = new Body(_world, new Microsoft.Xna.Framework.Vector2(pos.x, pos.y), 0, BodyType.Static);
        Vertices vertices = new Vertices();
        for(int i=0;i< points.Length; ++i)
        {
            vertices.Add(new Microsoft.Xna.Framework.Vector2(points[i].x, points[i].y));
        }
        var fixture = FixtureFactory.AttachPolygon(vertices, 1f, body);
        fixture.CollisionCategories = Category.Cat2;
        return body;
    }

    public void DestroyBody(Body body)
    {
        _world.RemoveBody(body);
    }

    /// <summary>
    /// Advances the Farseer world by dt seconds. Bodies only move when this is called.
    /// </summary>
    public void Update(float dt)
    {
        _world.Step(dt);
    }

    /// <summary>
    /// Returns how many hits were written into results. The array length caps the count, and the
    /// query allocates no new array.
    /// </summary>
    public int BoxCast(UnityEngine.Vector2 center, UnityEngine.Vector2 size, float angle, UnityEngine.Vector2 direction, RaycastHit2D[] results, float maxDistance, int layerMask)
    {
        return Physics2D.BoxCastNonAlloc(center, size, angle, direction, results, maxDistance, layerMask);
    }

    public int OverlapBox(UnityEngine.Vector2 center, UnityEngine.Vector2 size, Collider2D[] results, float angle, int layerMask)
    {
        return Physics2D.OverlapBoxNonAlloc(center, size, angle, results, layerMask);

    }
    /// <summary>
    /// Same non-allocating pattern as the box queries, using a circle of the given radius.
    /// </summary>
    public int OverlapSphere(UnityEngine.Vector2 center, float raduis, Collider2D[] results, int layerMask)
    {
        return Physics2D.OverlapCircleNonAlloc(center, raduis, results, layerMask);
    }
}
