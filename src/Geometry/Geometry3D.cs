/*
 * Static 2D geometry helpers: segment intersection, classifying a point against a line given by a
 * point and a normal, distance along a ray to such a line, and tangent points from an outside
 * point to a circle. Geometry3D projects 3D points onto the XZ plane, dropping y, and reuses the
 * 2D segment test.
 */
using UnityEngine;
namespace Geometry
{
	public class Geometry2D
	{
		public enum SpanType
		{
			PlaneBackside,
			PlaneFront,
			OnPlane
		}

		public static bool LineIntersection2D(
		Vector2 A, 
		Vector2 B,
		Vector2 C, 
		Vector2 D)
		{
			// r and s are the parameters where the lines meet, A + r(B−A) = C + s(D−C). A zero Bot
			// means the segments are parallel or collinear, which is reported as no intersection.
			double rTop = (A.y-C.y)*(D.x-C.x)-(A.x-C.x)*(D.y-C.y);
			double sTop = (A.y-C.y)*(B.x-A.x)-(A.x-C.x)*(B.y-A.y);
			double Bot = (B.x-A.x)*(D.y-C.y)-(B.y-A.y)*(D.x-C.x);

			if (Bot == 0)
			{
				return (false);
			}

			double invBot = 1.0/Bot;
			double r = rTop * invBot;
			double s = sTop * invBot;

			// The bounds are strict, so segments that only touch at an endpoint do not count.
			if ( (r > 0) && (r < 1) && (s > 0) && (s < 1) )
			{
				return (true);
			}

			return (false);
		}

		public static SpanType WhereIsPoint(
		Vector2 point,
		Vector2 pointOnPlane,
		Vector2 planeNormal)
		{
			// dir points from the point toward the plane point, so a positive dot means the point
			// lies opposite the normal (PlaneBackside). Results within 1e-6 of zero count as
			// OnPlane.
			Vector2 dir = pointOnPlane - point;
			float dist = Vector2.Dot(dir, planeNormal);
			
			if (dist < -1e-06)
			{
				return SpanType.PlaneFront;
			}
			else if (dist > 1e-06)
			{
				return SpanType.PlaneBackside;
			}
			else
			{
				return SpanType.OnPlane;
			}
		}

		// if < 0 then no intersection.  return distance of intersection
		public static float DistanceToRayPlaneIntersection(
			Vector2 RayOrigin,
		Vector2 RayHeading,
		Vector2 PlanePoint,
		Vector2 PlaneNormal)
		{
			// compute d parameter using equation 2
			float d = -Vector2.Dot(PlaneNormal, PlanePoint);

			// compute t (equation 3)
			float numer = Vector2.Dot(PlaneNormal,RayOrigin) + d;
			float denom = Vector2.Dot(PlaneNormal,RayHeading);

			// normal is orthogonal to vector, cant intersect
			if (denom < 1e-06 && denom > -1e-06)
			{
				return (-1.0f);
			}

			// Returns t such that RayOrigin + t * RayHeading lies on the line. Normal (0,1), plane
			// point (0,5), origin (0,0) and heading (0,1) give d = −5, numer = −5, denom = 1, so t
			// = 5.
			return -(numer / denom);
		}
		
		public static bool GetTangentPoints(Vector2 C, float R, Vector2 P, ref Vector2 T1, ref Vector2 T2)
		{
			Vector2 PmC = P - C;
			float sqrLen = PmC.sqrMagnitude;
			float rSqr = R*R;
			// For a point inside or on the circle there are no tangents, and T1 and T2 are left
			// untouched.
			if (sqrLen <= rSqr)
			{
				return false;
			}
			
			float invSqrLen = 1/sqrLen;
			float root = Mathf.Sqrt(Mathf.Abs(sqrLen-rSqr));
			
			// Example: C=(0,0), R=1, P=(2,0) gives sqrLen 4 and root √3, so T1 = (0.5, 0.866) and
			// T2 = (0.5, −0.866).
			T1.x = C.x + R*(R*PmC.x - PmC.y*root)*invSqrLen;
			T1.y = C.y + R*(R*PmC.y + PmC.x*root)*invSqrLen;
			T2.x = C.x + R*(R*PmC.x + PmC.y*root)*invSqrLen;
			T2.y = C.y + R*(R*PmC.y - PmC.x*root)*invSqrLen;

			return true;
		}
	}

	public class Geometry3D
	{
		public static bool LineIntersection2D(
			Vector3 A, 
			Vector3 B,
			Vector3 C, 
			Vector3 D)
		{
			return Geometry2D.LineIntersection2D(
				new Vector2(A.x, A.z),
				new Vector2(B.x, B.z),
				new Vector2(C.x, C.z),
				new Vector2(D.x, D.z)
			);
		}
	}
}
