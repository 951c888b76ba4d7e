// Stand-in for the Unity engine (headless): finds types by simple name across the loaded assemblies (for view files).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class TypeLookup
    {
        private static readonly Dictionary<string, Type> s_cache = new Dictionary<string, Type>();

        public static Type[] TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                List<Type> types = new List<Type>();
                foreach (Type t in e.Types)
                {
                    if (t != null)
                    {
                        types.Add(t);
                    }
                }
                return types.ToArray();
            }
        }

        // A type by simple or full name that derives from baseType; Unity's own (this assembly) win over same-named game types.
        public static Type Find(string name, Type baseType)
        {
            string key = baseType.FullName + "|" + name;
            lock (s_cache)
            {
                if (s_cache.TryGetValue(key, out Type cached))
                {
                    return cached;
                }
            }
            Type found = null;
            List<Assembly> assemblies = new List<Assembly> { typeof(Object).Assembly };
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != typeof(Object).Assembly && !a.IsDynamic)
                {
                    assemblies.Add(a);
                }
            }
            foreach (Assembly a in assemblies)
            {
                foreach (Type t in TypesOf(a))
                {
                    if ((t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t) && !t.IsGenericTypeDefinition)
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                lock (s_cache)
                {
                    s_cache[key] = found;
                }
            }
            return found;
        }
    }
}
