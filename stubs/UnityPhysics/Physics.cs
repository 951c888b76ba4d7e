// Stand-in for the Unity engine (headless): 3D physics queries on the box and sphere colliders of active objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private const float Eps = 1e-6f;

        // What QueryTriggerInteraction.UseGlobal means.
        public static bool queriesHitTriggers { get; set; } = true;

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape3.Ball(position, radius), results, layerMask, queryTriggerInteraction);
        }

        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int mask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape3.Box(center, orientation, halfExtents), results, mask, queryTriggerInteraction);
        }

        // A ray that starts inside a collider does not hit it. Hits are sorted nearest first.
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            if (dir == Vector3.zero)
            {
                return 0;
            }
            foreach (Collider col in Candidates(layerMask, queryTriggerInteraction))
            {
                Shape3 s = col.WorldShape();
                float t;
                Vector3 n;
                if ((s.sphere ? RaySphere(origin, dir, s, out t, out n) : RayBox(origin, dir, s, out t, out n)) && t <= maxDistance)
                {
                    hits.Add(new RaycastHit(col, origin + dir * t, n, t));
                }
            }
            return Store(hits, results);
        }

        // Sweeps the box along direction. Colliders it overlaps at the start are reported with distance 0,
        // point zero and the normal opposite to the sweep, as Unity does. Hits are sorted nearest first.
        public static int BoxCastNonAlloc(Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results, Quaternion orientation, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Shape3 box = Shape3.Box(center, orientation, halfExtents);
            Vector3 dir = direction.normalized;
            float max = Math.Max(0f, maxDistance);
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider col in Candidates(layerMask, queryTriggerInteraction))
            {
                Shape3 s = col.WorldShape();
                float t;
                Vector3 n, p;
                bool hit = s.sphere ? SweepBoxSphere(box, dir, max, s, out t, out n, out p) : SweepBoxBox(box, dir, max, s, out t, out n, out p);
                if (hit)
                {
                    if (t <= 0f)
                    {
                        hits.Add(new RaycastHit(col, Vector3.zero, -dir, 0f));
                    }
                    else
                    {
                        hits.Add(new RaycastHit(col, p, n, t));
                    }
                }
            }
            return Store(hits, results);
        }

        // The direction and distance that move colliderA (at its given pose) out of colliderB (at its given pose).
        public static bool ComputePenetration(Collider colliderA, Vector3 positionA, Quaternion rotationA, Collider colliderB, Vector3 positionB, Quaternion rotationB, out Vector3 direction, out float distance)
        {
            direction = Vector3.zero;
            distance = 0f;
            if (colliderA == null || colliderB == null)
            {
                return false;
            }
            Vector3 n;
            float d;
            if (!Penetration(colliderA.ShapeAt(positionA, rotationA), colliderB.ShapeAt(positionB, rotationB), out n, out d) || d <= 0f)
            {
                return false;
            }
            direction = n;
            distance = d;
            return true;
        }

        private static int Overlap(Shape3 q, Collider[] results, int layerMask, QueryTriggerInteraction qti)
        {
            int count = 0;
            foreach (Collider col in Candidates(layerMask, qti))
            {
                if (count >= results.Length)
                {
                    break;
                }
                Vector3 n;
                float d;
                if (Penetration(q, col.WorldShape(), out n, out d))
                {
                    results[count++] = col;
                }
            }
            return count;
        }

        private static int Store(List<RaycastHit> hits, RaycastHit[] results)
        {
            // OrderBy is stable: equal distances keep the scene order.
            int count = 0;
            // The sorting by distance goes beyond Unity, whose non-allocating raycast and box cast
            // fill the buffer in no guaranteed order.
            foreach (RaycastHit hit in hits.OrderBy(h => h.distance).Take(results.Length))
            {
                results[count++] = hit;
            }
            return count;
        }

        internal static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction qti)
        {
            bool triggers = qti == QueryTriggerInteraction.Collide || (qti == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (Collider col in Object.FindObjectsOfType<Collider>())
            {
                if (col.enabled && (triggers || !col.isTrigger) && (layerMask & (1 << col.gameObject.layer)) != 0)
                {
                    yield return col;
                }
            }
        }

        // Overlap of two shapes; n is the unit direction that pushes a out of b by depth (depth >= 0 when touching).
        private static bool Penetration(Shape3 a, Shape3 b, out Vector3 n, out float depth)
        {
            if (a.sphere && b.sphere)
            {
                Vector3 d = a.c - b.c;
                float m = d.magnitude;
                n = m > Eps ? d / m : Vector3.up;
                depth = a.r + b.r - m;
                return depth >= 0f;
            }
            if (a.sphere)
            {
                return BoxSphere(b, a, out n, out depth);
            }
            if (b.sphere)
            {
                bool hit = BoxSphere(a, b, out n, out depth);
                n = -n;
                return hit;
            }
            return BoxBox(a, b, out n, out depth);
        }

        private static Vector3 ClosestOnBox(Shape3 box, Vector3 p)
        {
            Vector3 d = p - box.c;
            Vector3 q = box.c;
            for (int i = 0; i < 3; i++)
            {
                Vector3 ax = box.Axis(i);
                q += ax * Mathf.Clamp(Vector3.Dot(d, ax), -box.h[i], box.h[i]);
            }
            return q;
        }

        // n points from the box towards the sphere.
        private static bool BoxSphere(Shape3 box, Shape3 ball, out Vector3 n, out float depth)
        {
            Vector3 q = ClosestOnBox(box, ball.c);
            Vector3 d = ball.c - q;
            float m = d.magnitude;
            if (m > Eps)
            {
                n = d / m;
                depth = ball.r - m;
                return depth >= 0f;
            }
            // Centre inside the box: leave through the nearest face.
            Vector3 local = ball.c - box.c;
            depth = float.MaxValue;
            n = Vector3.up;
            for (int i = 0; i < 3; i++)
            {
                float p = Vector3.Dot(local, box.Axis(i));
                float gap = box.h[i] - Math.Abs(p);
                if (gap < depth)
                {
                    depth = gap;
                    n = box.Axis(i) * (p >= 0f ? 1f : -1f);
                }
            }
            depth += ball.r;
            return true;
        }

        private static List<Vector3> SatAxes(Shape3 a, Shape3 b)
        {
            List<Vector3> axes = new List<Vector3>(15);
            for (int i = 0; i < 3; i++)
            {
                axes.Add(a.Axis(i));
            }
            for (int i = 0; i < 3; i++)
            {
                axes.Add(b.Axis(i));
            }
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Vector3 c = Vector3.Cross(a.Axis(i), b.Axis(j));
                    float m = c.magnitude;
                    if (m > 1e-4f)
                    {
                        axes.Add(c / m);
                    }
                }
            }
            return axes;
        }

        private static float Radius(Shape3 box, Vector3 axis)
        {
            return Math.Abs(Vector3.Dot(box.a0, axis)) * box.h.x + Math.Abs(Vector3.Dot(box.a1, axis)) * box.h.y + Math.Abs(Vector3.Dot(box.a2, axis)) * box.h.z;
        }

        // Separating axis test between oriented boxes; the axis of least overlap gives the push of a out of b.
        private static bool BoxBox(Shape3 a, Shape3 b, out Vector3 n, out float depth)
        {
            n = Vector3.up;
            depth = float.MaxValue;
            Vector3 between = b.c - a.c;
            List<Vector3> axes = SatAxes(a, b);
            for (int k = 0; k < axes.Count; k++)
            {
                Vector3 ax = axes[k];
                float d = Vector3.Dot(between, ax);
                float overlap = Radius(a, ax) + Radius(b, ax) - Math.Abs(d);
                if (overlap < 0f)
                {
                    return false;
                }
                // Edge axes must be clearly better than a face axis to be chosen.
                if (overlap < depth - (k >= 6 ? 1e-4f : 0f))
                {
                    depth = overlap;
                    n = d > 0f ? -ax : ax;
                }
            }
            return true;
        }

        // Box vertex (or the middle of a face or edge on ties) furthest along d.
        private static Vector3 Support(Shape3 box, Vector3 d)
        {
            Vector3 p = box.c;
            for (int i = 0; i < 3; i++)
            {
                float s = Vector3.Dot(box.Axis(i), d);
                if (Math.Abs(s) > 1e-4f)
                {
                    p += box.Axis(i) * (s > 0f ? box.h[i] : -box.h[i]);
                }
            }
            return p;
        }

        // Time of first contact for box a moving along dir against box b (SAT on moving intervals).
        private static bool SweepBoxBox(Shape3 a, Vector3 dir, float max, Shape3 b, out float t, out Vector3 n, out Vector3 p)
        {
            t = 0f;
            n = Vector3.zero;
            p = Vector3.zero;
            float first = float.NegativeInfinity, last = float.PositiveInfinity;
            int firstAxis = -1;
            Vector3 between = b.c - a.c;
            List<Vector3> axes = SatAxes(a, b);
            for (int k = 0; k < axes.Count; k++)
            {
                Vector3 ax = axes[k];
                float r = Radius(a, ax) + Radius(b, ax);
                float d0 = Vector3.Dot(between, ax);
                float v = Vector3.Dot(dir, ax);
                if (Math.Abs(v) < Eps)
                {
                    if (Math.Abs(d0) > r)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (d0 - r) / v, t2 = (d0 + r) / v;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > first)
                {
                    first = t1;
                    firstAxis = k;
                    n = d0 - v * t1 > 0f ? -ax : ax;
                }
                last = Math.Min(last, t2);
                if (first > last)
                {
                    return false;
                }
            }
            if (last < 0f || first > max)
            {
                return false;
            }
            t = Math.Max(0f, first);
            if (first > 0f)
            {
                Shape3 moved = a;
                moved.c = a.c + dir * first;
                // Against a face of b the touching point is a's support; against a face of a it is b's.
                p = firstAxis >= 3 && firstAxis < 6 ? Support(moved, -n) : Support(b, n);
                if (firstAxis >= 6)
                {
                    p = (Support(moved, -n) + Support(b, n)) * 0.5f;
                }
            }
            return true;
        }

        // Conservative advancement: step by the gap until the box touches the sphere.
        private static bool SweepBoxSphere(Shape3 a, Vector3 dir, float max, Shape3 ball, out float t, out Vector3 n, out Vector3 p)
        {
            t = 0f;
            n = -dir;
            p = Vector3.zero;
            Shape3 moved = a;
            for (int i = 0; i < 100; i++)
            {
                moved.c = a.c + dir * t;
                Vector3 q = ClosestOnBox(moved, ball.c);
                float m = (q - ball.c).magnitude;
                float gap = m - ball.r;
                if (gap <= 1e-5f)
                {
                    if (t > 0f)
                    {
                        n = m > Eps ? (q - ball.c) / m : -dir;
                        p = ball.c + n * ball.r;
                    }
                    return true;
                }
                if (dir == Vector3.zero)
                {
                    return false;
                }
                t += gap;
                if (t > max)
                {
                    return false;
                }
            }
            return false;
        }

        // Ray against an oriented box (slabs in the box frame); no hit from inside.
        private static bool RayBox(Vector3 o, Vector3 dir, Shape3 box, out float t, out Vector3 n)
        {
            t = 0f;
            n = Vector3.zero;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            Vector3 rel = o - box.c;
            for (int i = 0; i < 3; i++)
            {
                Vector3 ax = box.Axis(i);
                float po = Vector3.Dot(rel, ax), pd = Vector3.Dot(dir, ax);
                if (Math.Abs(pd) < Eps)
                {
                    if (Math.Abs(po) > box.h[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-box.h[i] - po) / pd, t2 = (box.h[i] - po) / pd;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    n = ax * (pd > 0f ? -1f : 1f);
                }
                exit = Math.Min(exit, t2);
            }
            if (enter > exit || enter < 0f)
            {
                return false;
            }
            t = enter;
            return true;
        }

        private static bool RaySphere(Vector3 o, Vector3 dir, Shape3 ball, out float t, out Vector3 n)
        {
            t = 0f;
            n = Vector3.zero;
            Vector3 m = o - ball.c;
            float b = Vector3.Dot(m, dir), c = Vector3.Dot(m, m) - ball.r * ball.r;
            float disc = b * b - c;
            if (c < 0f || b > 0f || disc < 0f)
            {
                return false;
            }
            t = -b - (float)Math.Sqrt(disc);
            n = (o + dir * t - ball.c).normalized;
            return true;
        }
    }
}
