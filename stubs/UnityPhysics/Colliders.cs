// Stand-in for the Unity engine (headless): 3D and 2D collider components and the hit records of the queries.
using System;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    // A collider's shape in world space: an oriented box (centre, unit axes, half extents) or a sphere.
    internal struct Shape3
    {
        public bool sphere;
        public Vector3 c;
        public Vector3 a0, a1, a2;
        public Vector3 h;
        public float r;

        public Vector3 Axis(int i)
        {
            return i == 0 ? a0 : (i == 1 ? a1 : a2);
        }

        public static Shape3 Box(Vector3 center, Quaternion rot, Vector3 halfExtents)
        {
            return new Shape3
            {
                c = center,
                a0 = rot * Vector3.right,
                a1 = rot * Vector3.up,
                a2 = rot * Vector3.forward,
                h = new Vector3(Math.Abs(halfExtents.x), Math.Abs(halfExtents.y), Math.Abs(halfExtents.z))
            };
        }

        public static Shape3 Ball(Vector3 center, float radius)
        {
            return new Shape3 { sphere = true, c = center, r = Math.Abs(radius) };
        }
    }

    public abstract class Collider : Component
    {
        private bool _enabled = true;
        private bool _isTrigger;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }

        // The shape placed at the given pose, scaled by the transform's lossy scale.
        internal abstract Shape3 ShapeAt(Vector3 position, Quaternion rotation);

        internal Shape3 WorldShape()
        {
            Transform t = transform;
            return ShapeAt(t.position, t.rotation);
        }

        internal Vector3 Scale()
        {
            return transform.lossyScale;
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 _size = Vector3.one;

        public Vector3 size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Unity's BoxCollider also has a center property that offsets the box from its transform;
        /// this stub has none, so the box is always centred on the pose it is given. SphereCollider
        /// below places its sphere the same way, though in Unity it too has a center offset.
        /// </summary>
        internal override Shape3 ShapeAt(Vector3 position, Quaternion rotation)
        {
            Vector3 s = Scale();
            return Shape3.Box(position, rotation, Vector3.Scale(_size, s) * 0.5f);
        }
    }

    public class SphereCollider : Collider
    {
        private float _radius = 0.5f;

        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        internal override Shape3 ShapeAt(Vector3 position, Quaternion rotation)
        {
            Vector3 s = Scale();
            float k = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return Shape3.Ball(position, _radius * k);
        }
    }

    // A 2D shape in world XY: a convex polygon (vertices in order) or a circle.
    internal struct Shape2
    {
        public bool circle;
        public Vector2[] v;
        public Vector2 c;
        public float r;
    }

    public abstract class Collider2D : Behaviour
    {
        private Vector2 _offset = Vector2.zero;
        private bool _isTrigger;

        public Vector2 offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }

        internal abstract Shape2 WorldShape();

        // A local XY point through the full 3D transform, projected on the XY plane.
        internal Vector2 ToWorld(Vector2 local)
        {
            Transform t = transform;
            Vector3 p = t.position + t.rotation * Vector3.Scale(t.lossyScale, new Vector3(local.x, local.y, 0f));
            return new Vector2(p.x, p.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 _size = Vector2.one;

        public Vector2 size
        {
            get { return _size; }
            set { _size = value; }
        }

        internal override Shape2 WorldShape()
        {
            Vector2 h = _size * 0.5f;
            Vector2 o = offset;
            return new Shape2
            {
                v = new[]
                {
                    ToWorld(o + new Vector2(-h.x, -h.y)), ToWorld(o + new Vector2(h.x, -h.y)),
                    ToWorld(o + new Vector2(h.x, h.y)), ToWorld(o + new Vector2(-h.x, h.y))
                }
            };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        private float _radius = 0.5f;

        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        internal override Shape2 WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return new Shape2 { circle = true, c = ToWorld(offset), r = Math.Abs(_radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
        }
    }

    // The queries treat the path as one convex polygon (what the game's obstacle polygons are).
    public class PolygonCollider2D : Collider2D
    {
        private Vector2[] _points =
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        public Vector2[] points
        {
            get { return (Vector2[])_points.Clone(); }
            set { _points = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        internal override Shape2 WorldShape()
        {
            Vector2[] w = new Vector2[_points.Length];
            for (int i = 0; i < w.Length; i++)
            {
                w[i] = ToWorld(offset + _points[i]);
            }
            return new Shape2 { v = w };
        }
    }

    public struct RaycastHit
    {
        private Vector3 _point;
        private Vector3 _normal;
        private float _distance;
        private Collider _collider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            _collider = collider;
            _point = point;
            _normal = normal;
            _distance = distance;
        }

        public Vector3 point { get { return _point; } set { _point = value; } }
        public Vector3 normal { get { return _normal; } set { _normal = value; } }
        public float distance { get { return _distance; } set { _distance = value; } }
        /// <summary>
        /// In Unity this returns the transform of the collider's attached Rigidbody when there is
        /// one, and the collider's own transform only otherwise; this stub always gives the
        /// collider's transform.
        /// </summary>
        public Transform transform { get { return _collider == null ? null : _collider.transform; } }
        // Only mesh colliders have texture coordinates; boxes and spheres report zero.
        public Vector2 textureCoord { get { return Vector2.zero; } }
    }

    public struct RaycastHit2D
    {
        private Vector2 _normal;
        private float _distance;
        private Collider2D _collider;

        internal RaycastHit2D(Collider2D collider, Vector2 normal, float distance)
        {
            _collider = collider;
            _normal = normal;
            _distance = distance;
        }

        public Vector2 normal { get { return _normal; } set { _normal = value; } }
        public float distance { get { return _distance; } set { _distance = value; } }
        public Transform transform { get { return _collider == null ? null : _collider.transform; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit._collider != null;
        }
    }
}
