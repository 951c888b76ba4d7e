using System;
using System.Collections.Generic;
using Config;
using EZObjectPools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace FishRun
{
    /// <summary>
    /// Loads assets from Resources, and keeps one object pool per battle prefab so that views
    /// are reused instead of created for every entity. A pooled object goes back to its pool
    /// through its PooledObject (ReCycleGameObject); ReleasePools drops all of them after a
    /// battle.
    /// </summary>
    public class ResourcesMgr : Singleton<ResourcesMgr>
    {
        private const string ParagraphPath = "Textures/Paragraph/";
        private const string MiniSuffix = "_mini";

        private readonly Dictionary<string, EZObjectPool> _pools = new Dictionary<string, EZObjectPool>();
        // Every object the pools have made, by instance id.
        private readonly Dictionary<int, GameObject> _pooledObjects = new Dictionary<int, GameObject>();

        private ResourcesMgr()
        {
        }

        /// <summary>
        /// The sprite at a Resources path ("Textures/..." or a config icon name); null for an empty
        /// path or a missing sprite.
        /// </summary>
        public static Sprite LoadSprite(string path)
        {
            return Load<Sprite>(path);
        }

        /// <summary>
        /// The asset of type T at a Resources path; null for an empty path or a missing asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            return Resources.Load<T>(path);
        }

        /// <summary>
        /// The division (paragraph) badge for a score, from the PlayerParagraphConfig row the score
        /// falls in. small: the icon as the row names it (Icon_mini, used on the home screen);
        /// otherwise the full-size badge, the same name without its "_mini" ending. Null when no
        /// row matches.
        /// </summary>
        public static Sprite GetDivisionSprite(int score, bool small)
        {
            PlayerParagraphConfig config = Singleton<ConfigManager>.Instance.GetParagraphConfig(score);
            if (config == null || string.IsNullOrEmpty(config.Icon_mini))
            {
                return null;
            }
            string icon = config.Icon_mini;
            if (!small && icon.EndsWith(MiniSuffix, StringComparison.Ordinal))
            {
                icon = icon.Substring(0, icon.Length - MiniSuffix.Length);
            }
            return LoadSprite(ParagraphPath + icon);
        }

        /// <summary>
        /// An active instance of the prefab at path, taken from its pool (a recycled one, else a
        /// new clone), as a GameObject or as its component T. Null if the prefab is missing.
        /// </summary>
        public static T GetBattlePrefab<T>(string path) where T : Object
        {
            EZObjectPool pool = Instance.GetPool(path);
            if (pool == null)
            {
                return null;
            }
            GameObject go = Instance.Take(pool);
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
            {
                return go as T;
            }
            return go.GetComponent(typeof(T)) as T;
        }

        /// <summary>
        /// Destroys every object the pools made, in use or not, and forgets the pools. Called
        /// when a battle is torn down.
        /// </summary>
        public static void ReleasePools()
        {
            ResourcesMgr mgr = Instance;
            foreach (GameObject go in mgr._pooledObjects.Values)
            {
                if (go)
                {
                    Object.Destroy(go);
                }
            }
            mgr._pooledObjects.Clear();
            mgr._pools.Clear();
        }

        /// <summary>
        /// Prepares the pool of the prefab at path before it is needed, so the first battle frame
        /// does not load it. Its only caller asks for a GameObject without warm-up, so T and warmUp
        /// change nothing.
        /// </summary>
        public void CachedPools<T>(string path, bool warmUp) where T : Object
        {
            GetPool(path);
        }

        private EZObjectPool GetPool(string path)
        {
            EZObjectPool pool;
            if (_pools.TryGetValue(path, out pool))
            {
                return pool;
            }
            GameObject prefab = Load<GameObject>(path);
            if (prefab == null)
            {
                return null;
            }
            pool = new EZObjectPool(prefab);
            _pools.Add(path, pool);
            return pool;
        }

        private GameObject Take(EZObjectPool pool)
        {
            GameObject go = pool.TryGetNextObject(Vector3.zero, Quaternion.identity);
            _pooledObjects[go.GetInstanceID()] = go;
            return go;
        }
    }
}
