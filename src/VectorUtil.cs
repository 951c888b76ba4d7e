/*
 * Converts Unity vectors and rotations to and from AutoGen integer types using fixed-point scaling
 * by 1000. Writing multiplies by 1000 and truncates toward zero, and reading multiplies by 0.001.
 * For example, x = 1.2345 is stored as 1234 and reads back as 1.234.
 */
using UnityEngine;

public static class VectorUtil
{

    public static Vector3 ToVector3(this AutoGen.TVector3 source)
    {
        return new Vector3(source.X * 0.001f, source.Y * 0.001f, source.Z * 0.001f);
    }

    public static AutoGen.TVector3 ToThrift(this Vector3 source)
    {
        return new AutoGen.TVector3() { X = (int)(source.x * 1000), Y = (int)(source.y * 1000), Z = (int)(source.z * 1000) };
    }

    public static Quaternion ToRotation(this AutoGen.TRotation rt){
        return new Quaternion() { x = rt.X * 0.001f, y = rt.Y * 0.001f, z = rt.Z * 0.001f, w = rt.W * 0.001f };
    }

    public static AutoGen.TRotation ToThrift(this UnityEngine.Quaternion rot){
        return new AutoGen.TRotation() { X = (int)(rot.x * 1000), Y = (int)(rot.y * 1000), Z = (int)(rot.z * 1000), W = (int)(rot.w * 1000)};
    }
}
