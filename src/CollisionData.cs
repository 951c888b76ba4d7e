/// <summary>
/// 2D碰撞
/// </summary>
public class Collision2DData
{
    //碰撞点的切面法线
    public UnityEngine.Vector2 hitNormal;
}

/// <summary>
/// Holds one contact between a detecting entity and its target, with the geometry taken at the
/// moment of the hit.
/// </summary>
public class CollisionData
{
    public GameEntity detector;
    public GameEntity target;
    
    public UnityEngine.Vector3 hitNormal;    // 法线
    public UnityEngine.Vector3 hitPoint;     // 碰撞点

    public UnityEngine.Vector3 centroid;    // 模型中心点

    public float distance;    // 侧面距离
    
    public UnityEngine.Vector3 hitDir;     // 方向

    public UnityEngine.Vector2 textcoord;   // uv坐标

    public bool targetIsForward;    // 目标是否向前
}
