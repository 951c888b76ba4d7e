// Stand-in for the Unity engine (headless): Resources. Views (prefabs in the plain text form) and text assets come from
// files under Application.dataPath/Resources; art that has no file is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Trim().Replace('\\', '/').Trim('/');
            string key = type.FullName + "|" + path;
            lock (s_cache)
            {
                if (s_cache.TryGetValue(key, out Object cached) && cached)
                {
                    return cached;
                }
            }
            Object result = LoadUncached(path, type);
            if (result != null)
            {
                lock (s_cache)
                {
                    s_cache[key] = result;
                }
            }
            return result;
        }

        private static Object LoadUncached(string path, Type type)
        {
            string file = FindFile(path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject view = file == null ? null : LoadView(path, file);
                if (view == null || type == typeof(GameObject))
                {
                    return view;
                }
                return view.GetComponent(type);
            }
            if (type == typeof(Object))
            {
                if (file == null)
                {
                    return null;
                }
                string text = File.ReadAllText(file);
                return ViewFile.LooksLikeView(text) ? (Object)LoadView(path, file) : NamedText(path, File.ReadAllBytes(file));
            }
            if (type == typeof(TextAsset))
            {
                return file == null ? null : NamedText(path, File.ReadAllBytes(file));
            }
            return Placeholder(path, type);
        }

        private static GameObject LoadView(string path, string file)
        {
            string key = "view|" + path;
            lock (s_cache)
            {
                if (s_cache.TryGetValue(key, out Object cached) && cached)
                {
                    return (GameObject)cached;
                }
            }
            GameObject view = ViewFile.Parse(path, File.ReadAllText(file));
            if (view != null)
            {
                lock (s_cache)
                {
                    s_cache[key] = view;
                }
            }
            return view;
        }

        private static TextAsset NamedText(string path, byte[] bytes) => new TextAsset(bytes) { name = LastPart(path) };

        // The exact path under Resources, else with ".txt".
        private static string FindFile(string path)
        {
            string root = Path.Combine(Application.dataPath, "Resources");
            string exact = Path.Combine(root, path);
            if (File.Exists(exact))
            {
                return exact;
            }
            return File.Exists(exact + ".txt") ? exact + ".txt" : null;
        }

        private static string LastPart(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        private static Object Placeholder(string path, Type type)
        {
            string name = LastPart(path);
            Object result;
            if (type.IsAssignableFrom(typeof(Sprite)))
            {
                result = Sprite.Placeholder(name);
            }
            else if (type.IsAssignableFrom(typeof(Texture2D)))
            {
                result = new Texture2D(100, 100);
            }
            else if (type.IsAssignableFrom(typeof(Material)))
            {
                result = new Material(Shader.Find("Standard"));
            }
            else if (type.IsAssignableFrom(typeof(Shader)))
            {
                result = Shader.Find(name);
            }
            else if (type.IsAssignableFrom(typeof(AudioClip)))
            {
                result = AudioClip.Placeholder(name);
            }
            else if (type.IsAssignableFrom(typeof(RenderTexture)))
            {
                result = new RenderTexture(100, 100, 0);
            }
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type) && !typeof(GameObject).IsAssignableFrom(type))
            {
                result = (Object)Cloner.CreateInstance(type);
            }
            else
            {
                return null;
            }
            result.name = name;
            return result;
        }

        /// <summary>
        /// This frees nothing and leaves the load cache as it is, whereas Unity unloads assets that
        /// nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void ClearCache()
        {
            lock (s_cache)
            {
                s_cache.Clear();
            }
        }
    }
}
