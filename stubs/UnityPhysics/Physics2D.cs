// Stand-in for the Unity engine (headless): 2D physics queries in the XY plane on the 2D colliders of active objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private const float Eps = 1e-6f;

        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            return Overlap(new Shape2 { circle = true, c = point, r = Math.Abs(radius) }, results, layerMask);
        }

        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            return Overlap(Box(point, size, angle), results, layerMask);
        }

        // Sweeps the box (full size, angle in degrees) along direction; hits are sorted nearest first.
        // A collider overlapping at the start is reported at distance 0 with the normal opposite to the sweep.
        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Shape2 box = Box(origin, size, angle);
            Vector2 dir = direction.normalized;
            float max = Math.Max(0f, distance);
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D col in Candidates(layerMask))
            {
                Shape2 s = col.WorldShape();
                float t;
                Vector2 n;
                if (!(s.circle ? SweepPolyCircle(box, dir, max, s, out t, out n) : SweepPolyPoly(box, dir, max, s, out t, out n)))
                {
                    continue;
                }
                if (t <= 0f)
                {
                    if (!queriesStartInColliders)
                    {
                        continue;
                    }
                    n = -dir;
                }
                hits.Add(new RaycastHit2D(col, n, t));
            }
            int count = 0;
            foreach (RaycastHit2D hit in hits.OrderBy(h => h.distance).Take(results.Length))
            {
                results[count++] = hit;
            }
            return count;
        }

        private static Shape2 Box(Vector2 center, Vector2 size, float angle)
        {
            float rad = angle * Mathf.Deg2Rad;
            Vector2 ax = new Vector2((float)Math.Cos(rad), (float)Math.Sin(rad)) * (Math.Abs(size.x) * 0.5f);
            Vector2 ay = new Vector2(-(float)Math.Sin(rad), (float)Math.Cos(rad)) * (Math.Abs(size.y) * 0.5f);
            return new Shape2 { v = new[] { center - ax - ay, center + ax - ay, center + ax + ay, center - ax + ay } };
        }

        private static IEnumerable<Collider2D> Candidates(int layerMask)
        {
            foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
            {
                if (col.enabled && (queriesHitTriggers || !col.isTrigger) && (layerMask & (1 << col.gameObject.layer)) != 0)
                {
                    yield return col;
                }
            }
        }

        private static int Overlap(Shape2 q, Collider2D[] results, int layerMask)
        {
            int count = 0;
            foreach (Collider2D col in Candidates(layerMask))
            {
                if (count >= results.Length)
                {
                    break;
                }
                Shape2 s = col.WorldShape();
                bool hit;
                if (q.circle && s.circle)
                {
                    hit = (q.c - s.c).magnitude <= q.r + s.r;
                }
                else if (q.circle || s.circle)
                {
                    Shape2 poly = q.circle ? s : q, ball = q.circle ? q : s;
                    hit = PolyDistance(poly.v, ball.c, out Vector2 unused) <= ball.r;
                }
                else
                {
                    hit = PolyPoly(q.v, s.v);
                }
                if (hit)
                {
                    results[count++] = col;
                }
            }
            return count;
        }

        private static IEnumerable<Vector2> EdgeNormals(Vector2[] v)
        {
            for (int i = 0; i < v.Length; i++)
            {
                Vector2 e = v[(i + 1) % v.Length] - v[i];
                float m = e.magnitude;
                if (m > Eps)
                {
                    yield return new Vector2(-e.y / m, e.x / m);
                }
            }
        }

        private static void Project(Vector2[] v, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 p in v)
            {
                float d = Vector2.Dot(p, axis);
                min = Math.Min(min, d);
                max = Math.Max(max, d);
            }
        }

        private static bool PolyPoly(Vector2[] a, Vector2[] b)
        {
            foreach (Vector2[] poly in new[] { a, b })
            {
                foreach (Vector2 ax in EdgeNormals(poly))
                {
                    Project(a, ax, out float amin, out float amax);
                    Project(b, ax, out float bmin, out float bmax);
                    if (amax < bmin || bmax < amin)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool Inside(Vector2[] v, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = v.Length - 1; i < v.Length; j = i++)
            {
                if ((v[i].y > p.y) != (v[j].y > p.y) && p.x < (v[j].x - v[i].x) * (p.y - v[i].y) / (v[j].y - v[i].y) + v[i].x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        // Distance from p to the polygon (0 inside) and the closest boundary point.
        private static float PolyDistance(Vector2[] v, Vector2 p, out Vector2 closest)
        {
            float best = float.MaxValue;
            closest = p;
            for (int i = 0; i < v.Length; i++)
            {
                Vector2 a = v[i], e = v[(i + 1) % v.Length] - a;
                float k = e.sqrMagnitude > Eps ? Mathf.Clamp01(Vector2.Dot(p - a, e) / e.sqrMagnitude) : 0f;
                Vector2 q = a + e * k;
                float d = (p - q).magnitude;
                if (d < best)
                {
                    best = d;
                    closest = q;
                }
            }
            return Inside(v, p) ? 0f : best;
        }

        // Time of first contact of polygon a moving along dir with polygon b (SAT on moving intervals).
        private static bool SweepPolyPoly(Shape2 a, Vector2 dir, float max, Shape2 b, out float t, out Vector2 n)
        {
            t = 0f;
            n = Vector2.zero;
            float first = float.NegativeInfinity, last = float.PositiveInfinity;
            foreach (Vector2[] poly in new[] { a.v, b.v })
            {
                foreach (Vector2 ax in EdgeNormals(poly))
                {
                    Project(a.v, ax, out float amin, out float amax);
                    Project(b.v, ax, out float bmin, out float bmax);
                    float v = Vector2.Dot(dir, ax);
                    float t1, t2;
                    if (Math.Abs(v) < Eps)
                    {
                        if (amax < bmin || bmax < amin)
                        {
                            return false;
                        }
                        continue;
                    }
                    t1 = (bmin - amax) / v;
                    t2 = (bmax - amin) / v;
                    if (t1 > t2)
                    {
                        float tmp = t1;
                        t1 = t2;
                        t2 = tmp;
                    }
                    if (t1 > first)
                    {
                        first = t1;
                        // a comes from below bmin when moving up the axis, so b's touching face looks down.
                        n = v > 0f ? -ax : ax;
                    }
                    last = Math.Min(last, t2);
                    if (first > last)
                    {
                        return false;
                    }
                }
            }
            if (last < 0f || first > max)
            {
                return false;
            }
            t = Math.Max(0f, first);
            return true;
        }

        // Conservative advancement of the polygon towards the circle.
        private static bool SweepPolyCircle(Shape2 a, Vector2 dir, float max, Shape2 ball, out float t, out Vector2 n)
        {
            t = 0f;
            n = -dir;
            Vector2[] moved = new Vector2[a.v.Length];
            for (int it = 0; it < 100; it++)
            {
                for (int i = 0; i < moved.Length; i++)
                {
                    moved[i] = a.v[i] + dir * t;
                }
                float gap = PolyDistance(moved, ball.c, out Vector2 q) - ball.r;
                if (gap <= 1e-5f)
                {
                    if (t > 0f)
                    {
                        Vector2 d = q - ball.c;
                        n = d.magnitude > Eps ? d.normalized : -dir;
                    }
                    return true;
                }
                if (dir == Vector2.zero)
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
    }
}
