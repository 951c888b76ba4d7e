// Stand-in for the Unity engine (headless): the object registry and the player loop (messages in Unity's order, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoopCore
    {
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static float s_fixedAccumulator;
        private static bool s_quitPending;
        private static bool s_inFrame;
        private static int s_deferWake;

        [ThreadStatic]
        private static GameObject s_constructingFor;

        [ThreadStatic]
        private static int s_creatingPrefab;

        internal static bool QuitRequested;

        public static GameObject ConstructingFor => s_constructingFor;
        public static bool CreatingPrefab => s_creatingPrefab > 0;
        public static void BeginPrefab() => s_creatingPrefab++;
        public static void EndPrefab() => s_creatingPrefab--;
        public static void RegisterGameObject(GameObject go) => s_objects.Add(go);
        public static GameObject[] SceneObjects() => s_objects.ToArray();

        // Removes by reference: Object.Equals treats all destroyed objects as equal (to null).
        public static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0)
            {
                list.RemoveAt(i);
            }
        }

        // Components (or GameObjects) of the type on objects active in the scene, in creation order.
        public static List<Object> FindLive(Type type, bool firstOnly)
        {
            List<Object> found = new List<Object>();
            for (int i = 0; i < s_objects.Count && !(firstOnly && found.Count > 0); i++)
            {
                GameObject go = s_objects[i];
                if (go._destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go._components)
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
        }

        // AddComponent: required components first, then the new one, whose Awake/OnEnable run at once if its object
        // is active. raw (clones, views) skips RequireComponent and the messages.
        public static Component AddComponentInternal(GameObject go, Type type, bool runMessages, bool raw = false)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (go._destroyed)
            {
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent asking for invalid type '" + type.Name + "'");
                return null;
            }
            if (go._components.Count > 0 && typeof(Transform).IsAssignableFrom(type))
            {
                return go.transform.GetType() == type || type == typeof(Transform) ? go.transform : ReplaceTransform(go, type);
            }
            if (!raw)
            {
                // Only the first type of each RequireComponent is added here; Unity's attribute
                // can name up to three.
                foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null)
                    {
                        AddComponentInternal(go, req.m_Type0, runMessages);
                    }
                }
            }
            Component c = Construct(go, type);
            if (c == null)
            {
                return null;
            }
            go._components.Add(c);
            if (c is MonoBehaviour mb && !go._isPrefab)
            {
                mb._registered = true;
                s_behaviours.Add(mb);
                if (runMessages && s_deferWake == 0 && go.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            return c;
        }

        private static Component Construct(GameObject go, Type type)
        {
            GameObject previous = s_constructingFor;
            s_constructingFor = go;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c._gameObject = go;
                return c;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            finally
            {
                s_constructingFor = previous;
            }
        }

        // Adding a RectTransform to an object swaps its Transform, keeping its place in the hierarchy.
        private static Transform ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.transform;
            Transform t = (Transform)Construct(go, type);
            t.CopyLocalFrom(old);
            t._parent = old._parent;
            if ((object)t._parent != null)
            {
                t._parent._children[t._parent._children.FindIndex(x => ReferenceEquals(x, old))] = t;
            }
            foreach (Transform child in old._children)
            {
                child._parent = t;
                t._children.Add(child);
            }
            old._children.Clear();
            old._parent = null;
            old._destroyed = true;
            go._components[0] = t;
            return t;
        }

        private static void Send(MonoBehaviour mb, Func<MessageTable, MethodInfo> message)
        {
            MessageTable.Invoke(mb, message(MessageTable.For(mb.GetType())));
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb._awoken)
            {
                mb._awoken = true;
                Send(mb, t => t.Awake);
            }
            if (!mb._destroyed && mb.enabled && mb._gameObject.activeInHierarchy && !mb._enableSent)
            {
                mb._enableSent = true;
                Send(mb, t => t.OnEnable);
            }
        }

        private static void SendDisable(MonoBehaviour mb)
        {
            if (mb._enableSent)
            {
                mb._enableSent = false;
                Send(mb, t => t.OnDisable);
            }
        }

        public static void OnEnabledChanged(MonoBehaviour mb)
        {
            if (mb._destroyed || !mb._registered || !mb._awoken || !mb._gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabled)
            {
                Wake(mb);
            }
            else
            {
                SendDisable(mb);
            }
        }

        // Runs Awake/OnEnable or OnDisable over the part of the tree whose activeInHierarchy changed.
        public static void OnActivationChanged(GameObject go, bool wasActive)
        {
            bool now = !go._isPrefab && !go._destroyed && go.activeInHierarchy;
            if (!go._isPrefab && !go._destroyed && now != wasActive && (s_deferWake == 0 || !now))
            {
                Propagate(go, now);
            }
        }

        private static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb._destroyed && mb._registered)
                {
                    if (active)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        SendDisable(mb);
                        CoroutineRunner.StopAll(mb);
                    }
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child._gameObject._activeSelf && !child._gameObject._destroyed)
                {
                    Propagate(child._gameObject, active);
                }
            }
        }

        public static void ScheduleDestroy(Object obj, float delay)
        {
            s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        // OnDisable and OnDestroy for the object (and its children), which then equals null.
        public static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (!go._isPrefab && go.activeInHierarchy)
                {
                    Propagate(go, false);
                }
                DestroyTree(go);
                if ((object)go.transform._parent != null)
                {
                    RemoveRef(go.transform._parent._children, go.transform);
                }
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                RemoveRef(c._gameObject._components, c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go._destroyed)
            {
                return;
            }
            foreach (Component c in go._components.ToArray())
            {
                if (!(c is Transform))
                {
                    DestroyComponent(c);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                DestroyTree(child._gameObject);
            }
            go.transform._destroyed = true;
            go._destroyed = true;
            RemoveRef(s_objects, go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb && mb._registered)
            {
                SendDisable(mb);
                if (mb._awoken)
                {
                    Send(mb, t => t.OnDestroy);
                }
                CoroutineRunner.StopAll(mb);
                CoroutineRunner.CancelInvoke(mb, null);
                RemoveRef(s_behaviours, mb);
            }
            c._destroyed = true;
        }

        private static void ProcessDestroys()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                for (int i = 0; i < s_pendingDestroy.Count; i++)
                {
                    if (s_pendingDestroy[i].Value <= Time.time)
                    {
                        due.Add(s_pendingDestroy[i].Key);
                        s_pendingDestroy.RemoveAt(i--);
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object o in due)
                {
                    if (!o._destroyed)
                    {
                        DestroyNow(o);
                    }
                }
            }
        }

        // Like Unity's scene load: objects made by build get Awake/OnEnable only once all of them exist, in creation order.
        public static void BuildScene(Action build)
        {
            int first = s_objects.Count;
            s_deferWake++;
            try
            {
                build();
            }
            finally
            {
                s_deferWake--;
            }
            if (s_deferWake == 0)
            {
                foreach (GameObject go in s_objects.GetRange(first, s_objects.Count - first))
                {
                    foreach (Component c in go._components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb._destroyed && mb._registered && go.activeInHierarchy)
                        {
                            Wake(mb);
                        }
                    }
                }
            }
        }

        // Destroys the root objects (all of them, or those not marked DontDestroyOnLoad).
        public static void DestroyRoots(bool keepDontDestroyOnLoad)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go._destroyed && (object)go.transform._parent == null && !(keepDontDestroyOnLoad && go._dontDestroyOnLoad))
                {
                    DestroyNow(go);
                }
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb._started && !mb._destroyed && mb._awoken && mb.enabled && mb._gameObject.activeInHierarchy)
                {
                    mb._started = true;
                    object result = MessageTable.Invoke(mb, MessageTable.For(mb.GetType()).Start);
                    if (result is IEnumerator routine && !mb._destroyed)
                    {
                        CoroutineRunner.Start(mb, routine);
                    }
                }
            }
        }

        private static void Broadcast(Func<MessageTable, MethodInfo> select)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb._destroyed && mb._started && mb.enabled && mb._gameObject.activeInHierarchy)
                {
                    MethodInfo m = select(MessageTable.For(mb.GetType()));
                    if (m != null)
                    {
                        MessageTable.Invoke(mb, m);
                    }
                }
            }
        }

        public static void Frame(float deltaTime)
        {
            if (s_inFrame)
            {
                throw new InvalidOperationException("HeadlessPlayer.Frame called from inside a frame");
            }
            s_inFrame = true;
            try
            {
                Time.BeginFrame(deltaTime);
                RunStarts();
                s_fixedAccumulator += Time.deltaTime;
                while (s_fixedAccumulator >= Time.fixedDeltaTime)
                {
                    s_fixedAccumulator -= Time.fixedDeltaTime;
                    Time.BeginFixedStep();
                    Broadcast(t => t.FixedUpdate);
                    Time.EndFixedStep();
                }
                RunStarts();
                Broadcast(t => t.Update);
                CoroutineRunner.Resume();
                CoroutineRunner.RunInvokes();
                Broadcast(t => t.LateUpdate);
                ProcessDestroys();
            }
            finally
            {
                s_inFrame = false;
            }
            if (s_quitPending)
            {
                Quit();
            }
        }

        // Application.Quit: inside a frame it takes effect when the frame ends.
        public static void RequestQuit()
        {
            s_quitPending = !QuitRequested;
            if (s_quitPending && !s_inFrame)
            {
                Quit();
            }
        }

        // OnApplicationQuit to every live MonoBehaviour, then the scene is torn down (OnDisable, OnDestroy).
        private static void Quit()
        {
            s_quitPending = false;
            SendToAll(t => t.OnApplicationQuit, null);
            QuitRequested = true;
            DestroyRoots(false);
            s_pendingDestroy.Clear();
        }

        public static void SendToAll(Func<MessageTable, MethodInfo> message, object[] args)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb._destroyed && mb._gameObject.activeInHierarchy)
                {
                    MessageTable.Invoke(mb, message(MessageTable.For(mb.GetType())), args);
                }
            }
        }

        public static void Reset()
        {
            DestroyRoots(false);
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingDestroy.Clear();
            CoroutineRunner.Clear();
            s_fixedAccumulator = 0f;
            s_quitPending = false;
            QuitRequested = false;
            Time.Reset();
        }
    }
}
