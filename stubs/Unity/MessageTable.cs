// Stand-in for the Unity engine (headless): finds MonoBehaviour messages (Awake, Update ...) by reflection, any visibility.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class MessageTable
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, MessageTable> s_tables = new Dictionary<Type, MessageTable>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_byName = new Dictionary<(Type, string), MethodInfo>();

        public MethodInfo Awake;
        public MethodInfo Start;
        public MethodInfo Update;
        public MethodInfo FixedUpdate;
        public MethodInfo LateUpdate;
        public MethodInfo OnEnable;
        public MethodInfo OnDisable;
        public MethodInfo OnDestroy;
        public MethodInfo OnApplicationQuit;

        public static MessageTable For(Type type)
        {
            lock (s_tables)
            {
                if (!s_tables.TryGetValue(type, out MessageTable t))
                {
                    t = new MessageTable
                    {
                        Awake = Find(type, "Awake", 0),
                        Start = Find(type, "Start", 0),
                        Update = Find(type, "Update", 0),
                        FixedUpdate = Find(type, "FixedUpdate", 0),
                        LateUpdate = Find(type, "LateUpdate", 0),
                        OnEnable = Find(type, "OnEnable", 0),
                        OnDisable = Find(type, "OnDisable", 0),
                        OnDestroy = Find(type, "OnDestroy", 0),
                        OnApplicationQuit = Find(type, "OnApplicationQuit", 0)
                    };
                    s_tables[type] = t;
                }
                return t;
            }
        }

        // The most derived method of that name with the given parameter count, declared below MonoBehaviour.
        private static MethodInfo Find(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        // A method called by name (Invoke): no parameter or one.
        private static MethodInfo FindByName(Type type, string name, bool withArgument)
        {
            lock (s_tables)
            {
                var key = (type, name + (withArgument ? "/1" : "/0"));
                if (!s_byName.TryGetValue(key, out MethodInfo m))
                {
                    for (Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
                    {
                        foreach (MethodInfo c in t.GetMethods(Flags))
                        {
                            int n = c.GetParameters().Length;
                            if (c.Name == name && !c.IsGenericMethodDefinition && (n == 0 || (withArgument && n == 1)))
                            {
                                if (m == null || n == (withArgument ? 1 : 0))
                                {
                                    m = c;
                                }
                            }
                        }
                    }
                    s_byName[key] = m;
                }
                return m;
            }
        }

        public static object Call(MonoBehaviour target, string name, object argument, out bool found)
        {
            MethodInfo m = FindByName(target.GetType(), name, argument != null);
            found = m != null;
            if (m == null)
            {
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { argument } : null;
            return Invoke(target, m, args);
        }

        // Runs a message as Unity does: an exception is logged and the loop goes on.
        public static object Invoke(MonoBehaviour target, MethodInfo method, object[] args = null)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
                return null;
            }
        }
    }
}
