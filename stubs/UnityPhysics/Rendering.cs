// Stand-in for the Unity engine (headless): Camera, renderers, particles, projector, animator and the render statics; state only, nothing is drawn.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    public class Camera : Behaviour
    {
        private float _fieldOfView = 60f;
        private float _nearClipPlane = 0.3f;
        private float _aspect = -1f;
        private DepthTextureMode _depthTextureMode;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (cam.enabled && cam.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public float fieldOfView { get { return _fieldOfView; } set { _fieldOfView = value; } }
        public float nearClipPlane { get { return _nearClipPlane; } set { _nearClipPlane = value; } }
        public DepthTextureMode depthTextureMode { get { return _depthTextureMode; } set { _depthTextureMode = value; } }
        public int pixelWidth { get { return Math.Max(1, Screen.width); } }
        public int pixelHeight { get { return Math.Max(1, Screen.height); } }

        // Width over height of the screen unless set.
        public float aspect
        {
            get { return _aspect > 0f ? _aspect : (float)pixelWidth / pixelHeight; }
            set { _aspect = value; }
        }
    }

    public class Renderer : Component
    {
        private bool _enabled = true;
        private Material _material;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material material
        {
            // The getter hands back the stored material itself in this stub, unlike Unity, where
            // renderer.material clones a shared material on first access so later changes affect
            // this renderer only.
            get { return _material; }
            set { _material = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop do nothing in this stub, unlike Unity, where they start or stop the
        /// system's emission and, by default, that of its children.
        /// </summary>
        public void Play(bool withChildren = true)
        {
        }

        public void Stop(bool withChildren = true)
        {
        }
    }

    public class Projector : Behaviour
    {
        private Material _material;

        public Material material { get { return _material; } set { _material = value; } }
    }

    // There are no clips to play.
    public class Animator : Behaviour
    {
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }
    }
}
