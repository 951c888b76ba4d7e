/*
 * Camera post effect that feeds a shader two sets of brightness, saturation and contrast, two
 * radii, a hardness and two screen-space centers. The first center is the player's position and
 * the second is a point headingDist ahead along the player's heading. Update eases the tracked
 * position and both radii toward their targets every frame and writes them to the material.
 * OnRenderImage then blits through the material, or copies the image unchanged if there is none.
 * The IFog methods change only rad1, so fog changes reach the shader gradually through
 * m_currentRad1.
 */
using UnityEngine;
using Garmerio;

namespace Obsolete
{
    public class GreyEffect : PostEffectsBase, IFog
    {
        public Shader briSatConShader;
        private Material briSatConMaterial;

        [Range(0.0f, 3.0f)]
        public float brightness = 1.0f;
        [Range(0.0f, 3.0f)]
        public float saturation = 1.0f;
        [Range(0.0f, 3.0f)]
        public float contrast = 1.0f;

        [Range(0.0f, 3.0f)]
        public float cbrightness = 1.0f;
        [Range(0.0f, 3.0f)]
        public float csaturation = 1.0f;
        [Range(0.0f, 3.0f)]
        public float ccontrast = 1.0f;

        [Range(0.0f, 3000)]
        public float rad1 = 100;
        [Range(0.0f, 3000)]
        public float rad2 = 200;

        [Range(0, 300)]
        public float hardness = 100;
        private Vector3 deltaPosition = new Vector3(0, 0, 0);

        public float headingDist = 5;

        public Vector2 center;
        Vector3 m_currentPosition;
        Vector3 m_targetPosition;
        float m_currentRad1;
        float m_currentRad2;
        float m_smoothFactor = 10f;

        public Material material
        {
            get
            {
                // Every access to material runs through CheckShaderAndCreateMaterial, with the
                // cached material passed in, and stores what it returns.
                briSatConMaterial = CheckShaderAndCreateMaterial(briSatConShader, briSatConMaterial);
                return briSatConMaterial;
            }
        }

        void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            if (material != null)
            {
                material.SetFloat("_Brightness", brightness);
                material.SetFloat("_Saturation", saturation);
                material.SetFloat("_Contrast", contrast);

                material.SetFloat("_CBrightness", cbrightness);
                material.SetFloat("_CSaturation", csaturation);
                material.SetFloat("_CContrast", ccontrast);

                // The eased radii are sent, not rad1 and rad2 directly.
                material.SetFloat("_Rad", m_currentRad1);
                material.SetFloat("_Rad2", m_currentRad2);

                material.SetFloat("_Hardness", hardness);
                Graphics.Blit(src, dest, material);
            }
            else
            {
                Graphics.Blit(src, dest);
            }
        }

        protected override void Start()
        {
            base.Start();
            m_currentPosition = SingletonMono<GameManager>.Instance.playerTrans.position;

            // Both centers start at the player; the heading offset only appears after the first
            // Update.
            SetPosition(GetScreenPosition(m_currentPosition), GetScreenPosition(m_currentPosition));


            // m_currentRad1 is still 0 here, since nothing has set it, so the radius eases up from
            // zero.
            material.SetFloat("_Rad", m_currentRad1);
        }


        void Update()
        {
            m_targetPosition = SingletonMono<GameManager>.Instance.playerTrans.position;
            // The factor uses fixedDeltaTime, not the frame time, so each frame closes the same
            // share of the gap; a fixed step of 0.02 would close 0.2 of it.
            m_currentPosition = Vector3.Lerp(m_currentPosition, m_targetPosition, Time.fixedDeltaTime * m_smoothFactor);
            m_currentRad1 = Mathf.Lerp(m_currentRad1, rad1, Time.fixedDeltaTime * m_smoothFactor);
            m_currentRad2 = Mathf.Lerp(m_currentRad2, rad2, Time.fixedDeltaTime * m_smoothFactor);

            material.SetFloat("_Rad", m_currentRad1);
            material.SetFloat("_Rad2", m_currentRad2);
            material.SetFloat("_Hardness", hardness);

            // The heading is normalized so that headingDist is a world-space distance.
            SetPosition(
                GetScreenPosition(m_currentPosition),
                GetScreenPosition(
                    GetHeadingPosition(m_currentPosition, SingletonMono<GameManager>.Instance.player.heading.normalized, headingDist)
                    )
                );
        }
        /// <summary>
        /// 得到player heading 的位置
        /// </summary>
        Vector3 GetHeadingPosition(Vector3 position, Vector3 direction, float dist)
        {
            return position + direction * dist;
        }

        /// <summary>
        /// 得到屏幕上的位置
        /// </summary>
        Vector3 GetScreenPosition(Vector3 position)
        {
            Vector3 temp = Camera.main.WorldToScreenPoint(position);
            // z is dropped so only screen pixel x and y reach the shader.
            temp.z = 0;
            return temp;
        }

        public void SetPosition(Vector3 pos, Vector3 pos2)
        {
            material.SetVector("_Center", new Vector4(pos.x, pos.y, pos.z, 0));
            material.SetVector("_Center2", new Vector4(pos2.x, pos2.y, pos2.z, 0));
        }

        public void AddRadius(float r)
        {
            // Only the target radius changes; Update eases the shader value toward it.
            rad1 += r;
        }

        public void SetRadius(float r)
        {
            rad1 = r;
        }



        public void IncreaseFog(float delta)
        {
            AddRadius(delta);
        }

        public void DecreaseFog(float delta)
        {
            AddRadius(-delta);
        }

        public void SetFog(float r)
        {
            SetRadius(r);
        }

        public void InitFog()
        {

        }
    }
}
