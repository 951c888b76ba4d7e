/*
 * Each frame sets the material's _StartY to (BaseY − own height) × FollowSpeed; for example, (−80
 * − 20) × 1 gives −100.
 */
using UnityEngine;

//雾效 追踪玩家
public class FogFollow : MonoBehaviour
{
    public float BaseY = -80;
    public float FollowSpeed = 1;

    public Material ThisMaterial;

    void Update()
    {
        float start = (BaseY - this.transform.position.y) * FollowSpeed;
        ThisMaterial.SetFloat("_StartY", start);
    }
}
