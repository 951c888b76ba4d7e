/*
 * Test scene for Farseer physics. It builds a zero-gravity world containing a unit box, made
 * dynamic and pushed once along x, and a wide static box at x -10. Each frame it steps the world
 * by frame time and logs the box position.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using UnityEngine;
using Vector2 = Microsoft.Xna.Framework.Vector2;

public class TestFarseer : MonoBehaviour
{
    private World _world;
    private Body body;

    private void Start()
    {
        _world = new World(new Vector2(0, 0));

        body = FarseerPhysics.Factories.BodyFactory.CreateRectangle(_world, 1,1,1,new Vector2(0, 0), 0, BodyType.Static);
        body.BodyType = BodyType.Dynamic;
        body.ApplyForce(new Vector2(1,0));
        Body body2 = FarseerPhysics.Factories.BodyFactory.CreateRectangle(_world, 10, 1, 1, new Vector2(-10, 0), 0, BodyType.Static);
    }

    private void Update()
    {
        _world.Step(Time.deltaTime);
        Debug.Log(body.Position);
    }
}
