// Stand-in for Farseer Physics 3.5 (headless): world, bodies with polygon fixtures, Step integrating motion and reporting overlaps.
using System;
using System.Collections.Generic;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public struct FixedArray2<T>
    {
        public T Item0;
        public T Item1;
    }

    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(IEnumerable<Vector2> vertices) : base(vertices)
        {
        }

        // Signed area (positive for counter-clockwise order).
        public float GetSignedArea()
        {
            float area = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i];
                Vector2 b = this[(i + 1) % Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            return area / 2;
        }
    }

    public static class PolygonTools
    {
        // Box centred on the origin with half extents hx, hy, counter-clockwise.
        public static Vertices CreateRectangle(float hx, float hy)
        {
            return new Vertices
            {
                new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy)
            };
        }
    }
}

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Farseer also has a Kinematic body type, which this stub lacks.
    /// </summary>
    public enum BodyType
    {
        Static,
        Dynamic
    }

    [Flags]
    public enum Category
    {
        All = int.MaxValue,
        Cat1 = 1,
        Cat2 = 2
    }

    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public class World
    {
        public World(Vector2 gravity)
        {
            Gravity = gravity;
            BodyList = new List<Body>();
        }

        public Vector2 Gravity { get; set; }
        public List<Body> BodyList { get; }

        public void AddBody(Body body)
        {
            if (!BodyList.Contains(body))
            {
                BodyList.Add(body);
            }
        }

        public void RemoveBody(Body body)
        {
            BodyList.Remove(body);
        }

        // Integrates velocities and positions (semi-implicit Euler), then finds overlapping fixture
        // pairs whose categories accept each other, raises OnCollision on both bodies and, unless a
        // handler returns false, pushes the dynamic side out and stops its motion along the normal.
        public void Step(float dt)
        {
            // OnCollision is raised on every step in which two fixtures overlap, whereas Farseer
            // raises it only when a contact begins touching.
            foreach (Body body in BodyList)
            {
                body.Integrate(dt, Gravity);
            }
            Body[] bodies = BodyList.ToArray();
            for (int i = 0; i < bodies.Length; i++)
            {
                for (int j = i + 1; j < bodies.Length; j++)
                {
                    Body a = bodies[i];
                    Body b = bodies[j];
                    if (a.BodyType != BodyType.Dynamic && b.BodyType != BodyType.Dynamic)
                    {
                        continue;
                    }
                    foreach (Fixture fa in a.FixtureList.ToArray())
                    {
                        foreach (Fixture fb in b.FixtureList.ToArray())
                        {
                            Collide(fa, fb);
                        }
                    }
                }
            }
        }

        private static void Collide(Fixture fa, Fixture fb)
        {
            if ((fa.CollidesWith & fb.CollisionCategories) == 0 || (fb.CollidesWith & fa.CollisionCategories) == 0)
            {
                return;
            }
            Vector2[] pa = fa.GetWorldVertices();
            Vector2[] pb = fb.GetWorldVertices();
            Vector2 normal;
            float depth;
            if (!Overlap(pa, pb, out normal, out depth))
            {
                return;
            }
            var points = new FixedArray2<Vector2>();
            points.Item0 = Support(pb, -normal);
            points.Item1 = Support(pa, normal);
            var contact = new Contact(normal, points);
            bool keep = fa.Body.RaiseCollision(fa, fb, contact);
            keep &= fb.Body.RaiseCollision(fb, fa, contact);
            if (!keep)
            {
                return;
            }
            // Farseer resolves contacts with impulses, friction and restitution; here the overlap
            // is split by position between the dynamic bodies and only the approaching velocity is
            // removed, so nothing bounces or feels friction.
            Body a = fa.Body;
            Body b = fb.Body;
            float shareA = a.BodyType == BodyType.Dynamic ? (b.BodyType == BodyType.Dynamic ? 0.5f : 1f) : 0f;
            float shareB = b.BodyType == BodyType.Dynamic ? 1f - shareA : 0f;
            a.Position -= normal * depth * shareA;
            b.Position += normal * depth * shareB;
            a.RemoveVelocityAlong(normal);
            b.RemoveVelocityAlong(-normal);
        }

        // Separating-axis test of two convex polygons; normal points from a to b.
        private static bool Overlap(Vector2[] a, Vector2[] b, out Vector2 normal, out float depth)
        {
            normal = Vector2.Zero;
            depth = float.MaxValue;
            if (!TestAxes(a, a, b, ref normal, ref depth) || !TestAxes(b, a, b, ref normal, ref depth))
            {
                return false;
            }
            if (Vector2.Dot(Centre(b) - Centre(a), normal) < 0)
            {
                normal = -normal;
            }
            return true;
        }

        private static bool TestAxes(Vector2[] edges, Vector2[] a, Vector2[] b, ref Vector2 normal, ref float depth)
        {
            for (int i = 0; i < edges.Length; i++)
            {
                Vector2 edge = edges[(i + 1) % edges.Length] - edges[i];
                if (edge.LengthSquared() == 0)
                {
                    continue;
                }
                Vector2 axis = Vector2.Normalize(new Vector2(edge.Y, -edge.X));
                Project(a, axis, out float minA, out float maxA);
                Project(b, axis, out float minB, out float maxB);
                float overlap = Math.Min(maxA, maxB) - Math.Max(minA, minB);
                if (overlap <= 0)
                {
                    return false;
                }
                if (overlap < depth)
                {
                    depth = overlap;
                    normal = axis;
                }
            }
            return true;
        }

        private static void Project(Vector2[] points, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 p in points)
            {
                float d = Vector2.Dot(p, axis);
                min = Math.Min(min, d);
                max = Math.Max(max, d);
            }
        }

        private static Vector2 Centre(Vector2[] points)
        {
            Vector2 sum = Vector2.Zero;
            foreach (Vector2 p in points)
            {
                sum += p;
            }
            return sum / points.Length;
        }

        private static Vector2 Support(Vector2[] points, Vector2 dir)
        {
            Vector2 best = points[0];
            foreach (Vector2 p in points)
            {
                if (Vector2.Dot(p, dir) > Vector2.Dot(best, dir))
                {
                    best = p;
                }
            }
            return best;
        }
    }

    public class Body
    {
        private Vector2 _force;

        public Body(World world, Vector2 position = new Vector2(), float rotation = 0, BodyType bodyType = BodyType.Static, object userData = null)
        {
            Position = position;
            Rotation = rotation;
            BodyType = bodyType;
            UserData = userData;
            FixtureList = new List<Fixture>();
            world.AddBody(this);
        }

        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public BodyType BodyType { get; set; }
        public Vector2 LinearVelocity { get; set; }
        public object UserData { get; set; }
        public List<Fixture> FixtureList { get; }

        public event OnCollisionEventHandler OnCollision;

        // Density times polygon area, summed over the fixtures (1 when there is none).
        public float Mass
        {
            get
            {
                float mass = 0;
                foreach (Fixture f in FixtureList)
                {
                    mass += f.Density * Math.Abs(f.Vertices.GetSignedArea());
                }
                return mass > 0 ? mass : 1f;
            }
        }

        public void ApplyForce(Vector2 force)
        {
            _force += force;
        }

        /// <summary>
        /// Rotation is never integrated: unlike Farseer bodies, these have no angular velocity or
        /// torque, so Rotation changes only when it is set.
        /// </summary>
        internal void Integrate(float dt, Vector2 gravity)
        {
            if (BodyType == BodyType.Dynamic)
            {
                LinearVelocity += (gravity + _force / Mass) * dt;
            }
            _force = Vector2.Zero;
            if (BodyType != BodyType.Static)
            {
                Position += LinearVelocity * dt;
            }
        }

        internal void RemoveVelocityAlong(Vector2 normal)
        {
            if (BodyType != BodyType.Dynamic)
            {
                return;
            }
            float along = Vector2.Dot(LinearVelocity, normal);
            if (along > 0)
            {
                LinearVelocity -= normal * along;
            }
        }

        internal bool RaiseCollision(Fixture own, Fixture other, Contact contact)
        {
            OnCollisionEventHandler handler = OnCollision;
            if (handler == null)
            {
                return true;
            }
            bool keep = true;
            foreach (OnCollisionEventHandler h in handler.GetInvocationList())
            {
                keep &= h(own, other, contact);
            }
            return keep;
        }
    }

    public class Fixture
    {
        public Fixture(Body body, Vertices vertices, float density, object userData = null)
        {
            Body = body;
            Vertices = vertices;
            Density = density;
            UserData = userData;
            CollisionCategories = Category.Cat1;
            CollidesWith = Category.All;
            body.FixtureList.Add(this);
        }

        public Body Body { get; }
        public Vertices Vertices { get; }
        public float Density { get; set; }
        public object UserData { get; set; }
        public Category CollisionCategories { get; set; }
        public Category CollidesWith { get; set; }

        internal Vector2[] GetWorldVertices()
        {
            float c = (float)Math.Cos(Body.Rotation);
            float s = (float)Math.Sin(Body.Rotation);
            var result = new Vector2[Vertices.Count];
            for (int i = 0; i < result.Length; i++)
            {
                Vector2 v = Vertices[i];
                result[i] = Body.Position + new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
            }
            return result;
        }
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
        private readonly Vector2 _normal;
        private readonly FixedArray2<Vector2> _points;

        public Contact(Vector2 normal, FixedArray2<Vector2> points)
        {
            _normal = normal;
            _points = points;
        }

        // Normal from the pair's first fixture towards its second; points are the deepest corners of each side.
        public void GetWorldManifold(out Vector2 normal, out FixedArray2<Vector2> points)
        {
            // Both points are always filled here, whereas Farseer's manifold fills only as many as
            // the contact's point count.
            normal = _normal;
            points = _points;
        }
    }
}

namespace FarseerPhysics.Factories
{
    using FarseerPhysics.Dynamics;

    public static class FixtureFactory
    {
        public static Fixture AttachPolygon(Vertices vertices, float density, Body body, object userData = null)
        {
            if (vertices == null || vertices.Count < 3)
            {
                throw new ArgumentException("A polygon needs at least 3 vertices.", nameof(vertices));
            }
            return new Fixture(body, new Vertices(vertices), density, userData);
        }

        public static Fixture AttachRectangle(float width, float height, float density, Vector2 offset, Body body, object userData = null)
        {
            Vertices v = PolygonTools.CreateRectangle(width / 2, height / 2);
            for (int i = 0; i < v.Count; i++)
            {
                v[i] += offset;
            }
            return AttachPolygon(v, density, body, userData);
        }
    }

    public static class BodyFactory
    {
        public static Body CreateRectangle(World world, float width, float height, float density, Vector2 position = new Vector2(), float rotation = 0, BodyType bodyType = BodyType.Static, object userData = null)
        {
            var body = new Body(world, position, rotation, bodyType, userData);
            FixtureFactory.AttachRectangle(width, height, density, Vector2.Zero, body);
            return body;
        }
    }
}
