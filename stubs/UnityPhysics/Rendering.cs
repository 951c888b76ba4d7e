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
        private float _farClipPlane = 1000f;
        private bool _orthographic;
        private float _orthographicSize = 5f;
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
        public float farClipPlane { get { return _farClipPlane; } set { _farClipPlane = value; } }
        public bool orthographic { get { return _orthographic; } set { _orthographic = value; } }
        public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }
        public DepthTextureMode depthTextureMode { get { return _depthTextureMode; } set { _depthTextureMode = value; } }
        public int pixelWidth { get { return Math.Max(1, Screen.width); } }
        public int pixelHeight { get { return Math.Max(1, Screen.height); } }

        // Width over height of the screen unless set.
        public float aspect
        {
            get { return _aspect > 0f ? _aspect : (float)pixelWidth / pixelHeight; }
            set { _aspect = value; }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hy = _orthographic ? _orthographicSize : v.z * (float)Math.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad);
            float hx = hy * aspect;
            return new Vector3((v.x / hx + 1f) * 0.5f, (v.y / hy + 1f) * 0.5f, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hy = _orthographic ? _orthographicSize : position.z * (float)Math.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad);
            float hx = hy * aspect;
            Vector3 v = new Vector3((position.x * 2f - 1f) * hx, (position.y * 2f - 1f) * hy, position.z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }
    }

    public class Renderer : Component
    {
        private bool _enabled = true;
        private Material _material;
        private bool _instanced;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material sharedMaterial
        {
            get { return _material; }
            set { _material = value; _instanced = false; }
        }

        // The first read makes this renderer its own copy, so changing it leaves other renderers alone.
        public Material material
        {
            get
            {
                if (!_instanced && _material != null)
                {
                    Material copy = new Material(_material);
                    copy.name = _material.name + " (Instance)";
                    _material = copy;
                }
                _instanced = true;
                return _material;
            }
            set { _material = value; _instanced = true; }
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }

        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return _positions[index];
        }
    }

    public class ParticleSystem : Component
    {
        private bool _playing;

        public bool isPlaying { get { return _playing; } }

        public void Play(bool withChildren = true)
        {
            Set(true, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            Set(false, withChildren);
        }

        private void Set(bool playing, bool withChildren)
        {
            if (!withChildren)
            {
                _playing = playing;
                return;
            }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                ps._playing = playing;
            }
        }
    }

    public class Projector : Behaviour
    {
        private Material _material;

        public Material material { get { return _material; } set { _material = value; } }
    }

    // Records the state that was last asked for; there are no clips to play.
    public class Animator : Behaviour
    {
        private string _state = "";
        private float _transition;

        public float speed { get; set; } = 1f;

        // Headless read-out: the state named by the last CrossFade or Play, and its blend time.
        public string currentStateName { get { return _state; } }
        public float currentTransitionDuration { get { return _transition; } }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            _state = stateName ?? "";
            _transition = normalizedTransitionDuration;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _state = stateName ?? "";
            _transition = 0f;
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
