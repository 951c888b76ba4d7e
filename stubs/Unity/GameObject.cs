// Stand-in for the Unity engine (headless): GameObject (components, activation, tags, layers, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isPrefab;
        internal bool _dontDestroyOnLoad;
        private string _tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            base.SetObjectName(name);
            _isPrefab = PlayerLoopCore.CreatingPrefab;
            PlayerLoopCore.AddComponentInternal(this, typeof(Transform), false);
            if (!_isPrefab)
            {
                PlayerLoopCore.RegisterGameObject(this);
            }
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => (Transform)_components[0];
        public GameObject gameObject => this;

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return _tag; }
            // Null or empty becomes "Untagged" and any other string is stored without a check.
            // Unity rejects a tag that is not defined in the project's tag list.
            set { _tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            PlayerLoopCore.OnActivationChanged(this, was);
        }

        public bool CompareTag(string tag) => _tag == tag;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => PlayerLoopCore.AddComponentInternal(this, componentType, true);

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public T[] GetComponents<T>() => Cast<T>(Collect(typeof(T), false, false, false));

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), true, includeInactive, true)).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), true, includeInactive, false));

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = transform; t != null; t = t._parent)
            {
                if (includeInactive || t._gameObject.activeInHierarchy)
                {
                    Component c = t._gameObject.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            Component c = GetComponentInParent(typeof(T), false);
            return c == null ? default(T) : (T)(object)c;
        }

        private static T[] Cast<T>(List<Component> list) => list.ConvertAll(c => (T)(object)c).ToArray();

        // Own components, or depth first with the children (the object itself first); without includeInactive only
        // objects active in the hierarchy count.
        private List<Component> Collect(Type type, bool children, bool includeInactive, bool firstOnly, List<Component> list = null)
        {
            list = list ?? new List<Component>();
            if (children && !includeInactive && !activeInHierarchy)
            {
                return list;
            }
            foreach (Component c in _components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c) && !(firstOnly && list.Count > 0))
                {
                    list.Add(c);
                }
            }
            foreach (Transform child in children ? transform._children.ToArray() : new Transform[0])
            {
                if ((includeInactive || child._gameObject._activeSelf) && !(firstOnly && list.Count > 0))
                {
                    child._gameObject.Collect(type, true, includeInactive, firstOnly, list);
                }
            }
            return list;
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoopCore.SceneObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t._parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!fromRoot || t._parent == null))
                {
                    return go;
                }
            }
            return null;
        }
    }
}
