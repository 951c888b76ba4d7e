// Stand-in for the Unity engine (headless): reads a view, the plain text form of a prefab, into an inactive prototype tree.
// One line per object: "Root/Child: Component1, Component2(field=value; other=@Root/Path)"; '#' starts a comment line.
// "GameObject(active=false; layer=5; tag=T)" sets the object itself; "Transform"/"RectTransform" pick the transform type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class ViewFile
    {
        private sealed class Assignment
        {
            public object Target;
            public string Member;
            public string Value;
            public int Line;
        }

        private sealed class Context
        {
            public string Path;
            public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
            public GameObject Root;

            public void Error(int line, string message) => Debug.LogError("Resources '" + Path + "' line " + line + ": " + message);
        }

        // A view when the first line names an object and a component.
        public static bool LooksLikeView(string text)
        {
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                {
                    int colon = line.IndexOf(':');
                    List<string> entries = colon > 0 ? Split(line.Substring(colon + 1), ',') : new List<string>();
                    string first = entries.Count > 0 ? EntryName(entries[0]) : "";
                    return first == "GameObject" || TypeLookup.Find(first, typeof(Component)) != null;
                }
            }
            return false;
        }

        public static GameObject Parse(string path, string text)
        {
            Context ctx = new Context { Path = path };
            List<Assignment> assignments = new List<Assignment>();
            PlayerLoopCore.BeginPrefab();
            try
            {
                string[] lines = text.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Trim();
                    if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    {
                        continue;
                    }
                    ParseLine(ctx, line, i + 1, assignments);
                }
            }
            finally
            {
                PlayerLoopCore.EndPrefab();
            }
            if (ctx.Root == null)
            {
                ctx.Error(0, "no objects");
                return null;
            }
            foreach (Assignment a in assignments)
            {
                try
                {
                    SetPath(ctx, a, a.Target, a.Member.Split('.'), 0);
                }
                catch (Exception e)
                {
                    ctx.Error(a.Line, "cannot set " + a.Member + "=" + a.Value + ": " + e.Message);
                }
            }
            return ctx.Root;
        }

        private static void ParseLine(Context ctx, string line, int number, List<Assignment> assignments)
        {
            int colon = line.IndexOf(':');
            if (colon <= 0)
            {
                ctx.Error(number, "expected 'Path: Components'");
                return;
            }
            string objectPath = NormalizePath(line.Substring(0, colon));
            GameObject go = GetOrCreate(ctx, objectPath, number);
            if (go == null)
            {
                return;
            }
            HashSet<Component> listed = new HashSet<Component>();
            foreach (string entry in Split(line.Substring(colon + 1), ','))
            {
                string name = EntryName(entry);
                string values = EntryValues(entry);
                object target;
                if (name == "GameObject")
                {
                    target = go;
                }
                else if (name == "Transform" || name == "RectTransform")
                {
                    target = name == "RectTransform" ? PlayerLoopCore.AddComponentInternal(go, typeof(RectTransform), false) : go.transform;
                }
                else
                {
                    Type type = TypeLookup.Find(name, typeof(Component));
                    if (type == null)
                    {
                        ctx.Error(number, "unknown component type '" + name + "'");
                        continue;
                    }
                    Component existing = go.GetComponent(type);
                    // a component that RequireComponent already added is the one the line names
                    Component c = existing != null && existing.GetType() == type && !listed.Contains(existing)
                        ? existing
                        : PlayerLoopCore.AddComponentInternal(go, type, false);
                    if (c == null)
                    {
                        continue;
                    }
                    listed.Add(c);
                    target = c;
                }
                if (values == null)
                {
                    continue;
                }
                foreach (string item in Split(values, ';'))
                {
                    int eq = item.IndexOf('=');
                    if (eq <= 0)
                    {
                        ctx.Error(number, "expected 'member=value' in '" + item + "'");
                        continue;
                    }
                    assignments.Add(new Assignment { Target = target, Member = item.Substring(0, eq).Trim(), Value = item.Substring(eq + 1).Trim(), Line = number });
                }
            }
        }

        private static string NormalizePath(string path)
        {
            List<string> parts = new List<string>();
            foreach (string p in path.Split('/'))
            {
                if (p.Trim().Length > 0)
                {
                    parts.Add(p.Trim());
                }
            }
            return string.Join("/", parts);
        }

        private static GameObject GetOrCreate(Context ctx, string objectPath, int number)
        {
            if (ctx.Objects.TryGetValue(objectPath, out GameObject existing))
            {
                return existing;
            }
            int slash = objectPath.LastIndexOf('/');
            GameObject parent = null;
            if (slash >= 0)
            {
                parent = GetOrCreate(ctx, objectPath.Substring(0, slash), number);
                if (parent == null)
                {
                    return null;
                }
            }
            else if (ctx.Root != null)
            {
                ctx.Error(number, "a view has one root; '" + objectPath + "' is another");
                return null;
            }
            GameObject go = new GameObject(slash >= 0 ? objectPath.Substring(slash + 1) : objectPath);
            if (parent != null)
            {
                if (parent.transform is RectTransform)
                {
                    PlayerLoopCore.AddComponentInternal(go, typeof(RectTransform), false);
                }
                go.transform.SetParent(parent.transform, false);
            }
            else
            {
                ctx.Root = go;
            }
            ctx.Objects[objectPath] = go;
            return go;
        }

        private static string EntryName(string entry)
        {
            int open = entry.IndexOf('(');
            return (open < 0 ? entry : entry.Substring(0, open)).Trim();
        }

        private static string EntryValues(string entry)
        {
            int open = entry.IndexOf('(');
            int close = entry.LastIndexOf(')');
            return open < 0 || close < open ? null : entry.Substring(open + 1, close - open - 1);
        }

        // Splits at sep outside parentheses, brackets and double quotes.
        internal static List<string> Split(string s, char sep)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            bool quoted = false;
            StringBuilder current = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (quoted)
                {
                    if (c == '\\' && i + 1 < s.Length)
                    {
                        current.Append(c).Append(s[++i]);
                        continue;
                    }
                    quoted = c != '"';
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == '(' || c == '[')
                {
                    depth++;
                }
                else if (c == ')' || c == ']')
                {
                    depth--;
                }
                else if (c == sep && depth == 0)
                {
                    AddPart(parts, current);
                    continue;
                }
                current.Append(c);
            }
            AddPart(parts, current);
            return parts;
        }

        private static void AddPart(List<string> parts, StringBuilder current)
        {
            string part = current.ToString().Trim();
            if (part.Length > 0)
            {
                parts.Add(part);
            }
            current.Clear();
        }

        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Sets target.a.b.c = value; plain class members on the way are created, struct members written back.
        private static void SetPath(Context ctx, Assignment a, object target, string[] parts, int index)
        {
            string member = parts[index];
            if (target is GameObject go && index == 0 && parts.Length == 1)
            {
                SetGameObject(ctx, a, go);
                return;
            }
            Type memberType = MemberType(target.GetType(), member, out FieldInfo field, out PropertyInfo property);
            if (memberType == null)
            {
                throw new MissingMemberException(target.GetType().Name + " has no public or [SerializeField] member '" + member + "'");
            }
            object value;
            if (index == parts.Length - 1)
            {
                value = Convert(ctx, a.Value, memberType);
            }
            else
            {
                value = field != null ? field.GetValue(target) : property.GetValue(target);
                if (value == null)
                {
                    value = Cloner.CreateInstance(memberType);
                }
                SetPath(ctx, a, value, parts, index + 1);
            }
            if (field != null)
            {
                field.SetValue(target, value);
            }
            else
            {
                property.SetValue(target, value);
            }
        }

        private static void SetGameObject(Context ctx, Assignment a, GameObject go)
        {
            switch (a.Member)
            {
                case "active":
                    go._activeSelf = (bool)Convert(ctx, a.Value, typeof(bool));
                    break;
                case "layer":
                    int layer = LayerMask.NameToLayer(a.Value);
                    go.layer = layer >= 0 ? layer : int.Parse(a.Value, CultureInfo.InvariantCulture);
                    break;
                case "tag":
                    go.tag = a.Value;
                    break;
                default:
                    throw new MissingMemberException("GameObject takes active, layer or tag");
            }
        }

        private static Type MemberType(Type type, string name, out FieldInfo field, out PropertyInfo property)
        {
            field = null;
            property = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, MemberFlags | BindingFlags.DeclaredOnly);
                if (f != null && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    field = f;
                    return f.FieldType;
                }
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                {
                    property = p;
                    return p.PropertyType;
                }
            }
            return null;
        }

        private static object Convert(Context ctx, string raw, Type type)
        {
            raw = raw.Trim();
            Type nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null)
            {
                return raw == "null" ? null : Convert(ctx, raw, nullable);
            }
            if (type == typeof(string))
            {
                return Unquote(raw);
            }
            if (!type.IsValueType && raw == "null")
            {
                return null;
            }
            if (type == typeof(bool))
            {
                return raw == "1" || raw.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, raw.Replace('|', ','), true);
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion)
                || type == typeof(Color) || type == typeof(Rect))
            {
                return ConvertStruct(raw, type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return raw.StartsWith("@", StringComparison.Ordinal) ? Reference(ctx, raw.Substring(1), type) : Resources.Load(Unquote(raw), type);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string inner = raw.StartsWith("[", StringComparison.Ordinal) && raw.EndsWith("]", StringComparison.Ordinal) ? raw.Substring(1, raw.Length - 2) : raw;
                List<string> items = Split(inner, ',');
                IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object v = Convert(ctx, items[i], element);
                    if (type.IsArray)
                    {
                        list[i] = v;
                    }
                    else
                    {
                        list.Add(v);
                    }
                }
                return list;
            }
            throw new NotSupportedException("values of type " + type.Name + " are not supported");
        }

        private static object ConvertStruct(string raw, Type type)
        {
            if (type == typeof(Color) && raw.StartsWith("#", StringComparison.Ordinal))
            {
                string hex = raw.Substring(1);
                float Channel(int i) => i * 2 + 2 <= hex.Length ? int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f : 1f;
                return new Color(Channel(0), Channel(1), Channel(2), Channel(3));
            }
            string inner = raw.Trim('(', ')', ' ');
            List<float> n = new List<float>();
            foreach (string part in inner.Split(','))
            {
                n.Add(float.Parse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture));
            }
            float At(int i, float d) => i < n.Count ? n[i] : d;
            if (type == typeof(Vector2))
            {
                return new Vector2(At(0, 0f), At(1, 0f));
            }
            if (type == typeof(Vector3))
            {
                return new Vector3(At(0, 0f), At(1, 0f), At(2, 0f));
            }
            if (type == typeof(Vector4))
            {
                return new Vector4(At(0, 0f), At(1, 0f), At(2, 0f), At(3, 0f));
            }
            if (type == typeof(Color))
            {
                return new Color(At(0, 0f), At(1, 0f), At(2, 0f), At(3, 1f));
            }
            if (type == typeof(Rect))
            {
                return new Rect(At(0, 0f), At(1, 0f), At(2, 0f), At(3, 0f));
            }
            // a Quaternion as Euler angles (3 numbers) or x, y, z, w (4 numbers)
            return n.Count == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(At(0, 0f), At(1, 0f), At(2, 0f));
        }

        private static Object Reference(Context ctx, string objectPath, Type type)
        {
            if (!ctx.Objects.TryGetValue(NormalizePath(objectPath), out GameObject go))
            {
                throw new ArgumentException("no object '" + objectPath + "' in this view");
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return go;
            }
            Component c = go.GetComponent(type);
            if (c == null)
            {
                throw new ArgumentException("'" + objectPath + "' has no " + type.Name);
            }
            return c;
        }

        private static string Unquote(string raw)
        {
            if (raw.Length < 2 || raw[0] != '"' || raw[raw.Length - 1] != '"')
            {
                return raw;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < raw.Length - 1; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length - 1)
                {
                    char e = raw[++i];
                    sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
