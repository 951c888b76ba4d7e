/*
 * Image effect that passes the four corner ray directions of the main camera's near plane, scaled
 * to unit forward depth, to the material as _FrustumDir, then draws the screen through the
 * material. Without a material the image is copied unchanged. Start turns on the main camera's
 * depth texture.
 */
using UnityEngine;

//雾效 
[ExecuteInEditMode]
public class Fog : MonoBehaviour
{
    public Material mat;
    // Use this for initialization
    void Start()
    {
        Camera cLastCamera = Camera.main;
        cLastCamera.depthTextureMode |= DepthTextureMode.Depth;
    }


    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (mat != null)
        {
            Camera cCamera = Camera.main;

            float halfFov = 0.5f * cCamera.fieldOfView * Mathf.Deg2Rad;
            // This is half the near-plane height; for example, fov 60° and near 0.3 give 0.3·tan
            // 30° ≈ 0.173.
            float cHeightNearPlane = Mathf.Tan(halfFov) * cCamera.nearClipPlane;
            float cWidthNearPlane = cHeightNearPlane * cCamera.aspect;

            Vector3 cUp = cCamera.transform.up * cHeightNearPlane;
            Vector3 cRight = cCamera.transform.right * cWidthNearPlane;
            Vector3 cForward = cCamera.transform.forward * cCamera.nearClipPlane;

            Vector3 cLeftTop = cForward + cUp - cRight;
            Vector3 cLeftBottom = cForward - cUp - cRight;

            Vector3 cRightTop = cForward + cUp + cRight;
            Vector3 cRightBottom = cForward - cUp + cRight;

            // Dividing by the near distance makes each ray reach one unit along forward; with the
            // numbers above, the up part becomes 0.173/0.3 ≈ 0.577.
            cLeftTop /= cCamera.nearClipPlane;
            cLeftBottom /= cCamera.nearClipPlane;
            cRightTop /= cCamera.nearClipPlane;
            cRightBottom /= cCamera.nearClipPlane;

            Matrix4x4 cFrustumRay = Matrix4x4.identity;
            // The rows are filled in the order bottom-left, bottom-right, top-left, top-right.
            cFrustumRay.SetRow(0, cLeftBottom);
            cFrustumRay.SetRow(1, cRightBottom);
            cFrustumRay.SetRow(2, cLeftTop);
            cFrustumRay.SetRow(3, cRightTop);

            mat.SetMatrix("_FrustumDir", cFrustumRay);

            Graphics.Blit(source, destination, mat);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
