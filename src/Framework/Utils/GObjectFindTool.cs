/*
 * Finds GameObjects in a hierarchy by name. The static GetObject walks the hierarchy on every call
 * and matches names exactly, case included. An instance instead takes one snapshot of a hierarchy
 * into a dictionary keyed by lowercased name and answers case-insensitive lookups from it.
 * RegObject can be called again to add another hierarchy to the same index, and objects created
 * after registration stay invisible until it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Framework.Utils
{
    public class GObjectFindTool
    {
        /// <summary>
        /// When names repeat, the later object in traversal order overwrites the earlier one, so
        /// only one object per lowercased name can be reached.
        /// </summary>
        Dictionary<string, GameObject> objectDic = new Dictionary<string, GameObject>();

        public GObjectFindTool(GameObject obj)
        {
            RegObject(obj);
        }

        public static GObjectFindTool Create(GameObject obj)
        {
            return new GObjectFindTool(obj);
        }

        public static Transform GetObject(GameObject obj, string findName)
        {
            // Includes inactive objects and the root itself, and the first match in traversal
            // order is returned.
            Transform[] children = obj.GetComponentsInChildren<Transform>(true);
            foreach (Transform c in children)
                if (c.name == findName)
                    return c;
            return null;
        }

        public void RegObject(GameObject obj)
        {
            Transform[] children = obj.GetComponentsInChildren<Transform>(true);

            foreach (Transform c in children)
                objectDic[c.name.ToLower()] = c.gameObject;

            //Self
            string name = obj.name.ToLower();
            // The root is then stored under its name without "(clone)", so an instantiated prefab
            // is found by its prefab name and wins over any child with that name.
            if (name.Contains("(clone)"))
                name = name.Replace("(clone)", string.Empty);
            objectDic[name] = obj;
        }

        public bool HasObject(string objName)
        {
            if (string.IsNullOrEmpty(objName))
                return false;

            objName = objName.ToLower();
            return objectDic.ContainsKey(objName);
        }

        public GameObject GetObject(string objName)
        {
            if (string.IsNullOrEmpty(objName))
                return null;

            objName = objName.ToLower();
            GameObject obj = null;
            objectDic.TryGetValue(objName, out obj);
            return obj;
        }

        public T GetComponent<T>(string objName) where T : Component
        {
            if (string.IsNullOrEmpty(objName))
                return null;

            GameObject obj = GetObject(objName);
            if (obj == null)
                return null;

            return obj.GetComponent<T>();
        }
    }
}
