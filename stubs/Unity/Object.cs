// Stand-in for the Unity engine (headless): Object, the base of every engine object (fake null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    [Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1
    }

    public class Object
    {
        private static int s_nextInstanceId;

        private int _instanceId;
        private string _name = "";
        internal bool _destroyed;

        public Object()
        {
            _instanceId = System.Threading.Interlocked.Increment(ref s_nextInstanceId);
        }

        // Instantiate of an asset (Material, Sprite ...): a field-by-field copy with its own id.
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy._instanceId = System.Threading.Interlocked.Increment(ref s_nextInstanceId);
            copy._destroyed = false;
            return copy;
        }

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() => _name;
        internal virtual void SetObjectName(string value) => _name = value ?? "";
        public int GetInstanceID() => _instanceId;
        public override int GetHashCode() => _instanceId;

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override string ToString() => (_destroyed ? "null" : name) + " (" + GetType().FullName + ")";
        private static bool IsNull(Object o) => (object)o == null || o._destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists) => !IsNull(exists);
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            PlayerLoopCore.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so any object is destroyed at once; Unity
        /// logs an error and refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
                return;
            }
            PlayerLoopCore.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target))
            {
                return;
            }
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null)
            {
                return;
            }
            // For an object below a root, this stub marks and keeps its root; Unity only keeps
            // root objects or components on them, and logs a warning for any other.
            go.transform.root.gameObject._dontDestroyOnLoad = true;
        }

        // A deep copy named "<name>(Clone)" (see Cloner); with a parent it keeps its local values unless
        // worldPositionStays asks to keep the original's world position and rotation.
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Instantiate(original, parent, worldPositionStays);

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = PlayerLoopCore.FindLive(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoopCore.FindLive(typeof(T), false).ConvertAll(o => (T)o).ToArray();
    }
}
