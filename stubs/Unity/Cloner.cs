// Stand-in for the Unity engine (headless): Object.Instantiate, a deep copy of a GameObject tree with Unity's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;

        private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        public static Object Instantiate(Object original, Transform parent, bool worldSpace)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(source, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            Transform ct = clone.transform;
            Transform st = source.transform;
            if (parent != null)
            {
                ct._parent = parent;
                parent._children.Add(ct);
            }
            if (parent != null && worldSpace)
            {
                ct.position = st.position;
                ct.rotation = st.rotation;
            }
            else if (parent != null && st is RectTransform srt)
            {
                ((RectTransform)ct).anchoredPosition3D = srt.anchoredPosition3D;
            }
            if (clone.activeInHierarchy)
            {
                PlayerLoopCore.OnActivationChanged(clone, false);
            }
            return original is Component ? (Object)map[original] : clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(source.name);
            go._activeSelf = source._activeSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            map[source] = go;
            Transform st = source.transform;
            if (st is RectTransform srt)
            {
                RectTransform rt = (RectTransform)PlayerLoopCore.AddComponentInternal(go, typeof(RectTransform), false);
                rt.CopyRectFrom(srt);
            }
            go.transform.CopyLocalFrom(st);
            map[st] = go.transform;
            for (int i = 1; i < source._components.Count; i++)
            {
                Component c = source._components[i];
                if (c._destroyed)
                {
                    continue;
                }
                Component nc = PlayerLoopCore.AddComponentInternal(go, c.GetType(), false, true);
                if (nc == null)
                {
                    continue;
                }
                if (c is Behaviour b)
                {
                    ((Behaviour)nc).SetEnabledSilently(b.enabled);
                }
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in st._children)
            {
                if (child._destroyed)
                {
                    continue;
                }
                GameObject cc = CloneTree(child._gameObject, map, pairs);
                cc.transform._parent = go.transform;
                go.transform._children.Add(cc.transform);
            }
            return go;
        }

        private static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)
                || t == typeof(Transform) || t == typeof(object);
        }

        // The fields Unity would serialize for this type (public or [SerializeField], not static, readonly or [NonSerialized]).
        // Engine stand-ins also keep their private plain values (numbers, strings, structs, object references, arrays).
        private static List<FieldInfo> SerializedFields(Type type)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out List<FieldInfo> list))
                {
                    return list;
                }
                list = new List<FieldInfo>();
                for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                {
                    bool engine = IsEngineType(t);
                    foreach (FieldInfo f in t.GetFields(FieldFlags))
                    {
                        // For script types, every compiler-generated backing field is left out
                        // here, even one marked [field: SerializeField]; Unity serializes and
                        // copies such a field.
                        if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsDefined(typeof(CompilerGeneratedAttribute)) && !engine)
                        {
                            continue;
                        }
                        bool marked = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                        if (!IsSerializable(f.FieldType, 0))
                        {
                            continue;
                        }
                        if (marked || (engine && IsPlain(f.FieldType)))
                        {
                            list.Add(f);
                        }
                    }
                }
                s_fields[type] = list;
                return list;
            }
        }

        private static bool IsPlain(Type t)
        {
            if (t.IsArray)
            {
                return IsPlain(t.GetElementType());
            }
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }

        private static bool IsSerializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && depth == 0 && IsSerializable(t.GetElementType(), depth + 1);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return depth == 0 && IsSerializable(t.GetGenericArguments()[0], depth + 1);
            }
            if (t.IsValueType)
            {
                return t.Namespace == "UnityEngine" || (t.Attributes & TypeAttributes.Serializable) != 0;
            }
            return t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(IDictionary).IsAssignableFrom(t) && !t.IsGenericTypeDefinition;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CloneValue(f.GetValue(source), map, 0));
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null is kept as null here. Unity's serializer does not keep null in a field of a
            // plain serializable class and builds a new instance with default values instead.
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
            {
                return value;
            }
            if (depth > MaxDepth)
            {
                return null;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CloneValue(item, map, depth + 1));
                }
                return copy;
            }
            // The copy takes the runtime type of the value, unlike Unity, whose serializer
            // (without SerializeReference) rebuilds a plain class as the field's declared type and
            // loses the derived part.
            object instance = CreateInstance(t);
            CopyFields(value, instance, map);
            return instance;
        }

        internal static object CreateInstance(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
