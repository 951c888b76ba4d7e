using UnityEngine;

public static class ExtensionMethod
{
    /// <summary>
    /// 2d垂直向量3d
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Vector3 Perp(this Vector3 v)
    {
        // Turns 90° in the XZ plane: (1, 0, 0) becomes (0, 0, 1), and y is dropped.
        return new Vector3(-v.z, 0, v.x);
    }

    /// <summary>
    /// 2d垂直左边
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Vector2 Perp(this Vector2 v)
    {
        // Turns 90° counter-clockwise: (1, 0) becomes (0, 1).
        return new Vector2(-v.y, v.x);
    }

    /// <summary>
    /// 反射
    /// </summary>
    /// <param name="v"></param>
    /// <param name="o">反射对象</param>
    /// <returns></returns>
    public static Vector2 Reflect(this Vector2 v, Vector2 o)
    {
        // Computes v − 2(v·o)o, a true mirror only when o is unit length: (1, −1) against (0, 1)
        // gives (1, 1).
        v += 2 * Vector2.Dot(v, o) * o.GetReverse();
        return v;
    }

    /// <summary>
    /// 逆向量
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Vector2 GetReverse(this Vector2 v)
    {
        return new Vector2(-v.x, -v.y);
    }

    /// <summary>
    /// 缩小向量到最大
    /// </summary>
    /// <param name="v"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static Vector2 Truncate(this Vector2 v, float max)
    {
        // Direction is kept and length capped: (3, 4) with max 1 gives (0.6, 0.8). A zero vector
        // is returned unchanged.
        if (v.magnitude > max)
        {
            v.Normalize();
            v *= max;
        }

        return v;
    }

    /// <summary>
    /// 符号
    /// </summary>
    /// <param name="v"></param>
    /// <param name="other"></param>
    /// <returns>负返回-1</returns>
    public static int Sign(this Vector2 v, Vector2 other)
    {
        // Sign of the 2D cross product. Returns −1 when other lies clockwise of v, as (0, −1) does
        // from (1, 0); collinear vectors give 1.
        if (v.y * other.x > v.x * other.y)
        {
            return -1;
        }

        return 1;
    }
}
