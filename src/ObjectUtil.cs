using UnityEngine;

namespace Framework.Utils
{
    /// <summary>
    /// Helpers for placing battle objects in the hierarchy.
    /// </summary>
    public static class ObjectUtil
    {
        /// <summary>
        /// Makes child a child of parent, keeping its local position, rotation and scale, so an
        /// effect sits where its prefab places it relative to the view it follows.
        /// </summary>
        public static void Attach(Transform child, Transform parent)
        {
            child.SetParent(parent, false);
        }

        /// <summary>
        /// Puts go and every object below it, inactive ones included, on the given layer, so
        /// physics queries by layer find the colliders on a view's children too.
        /// </summary>
        public static void ChangeLayerAll(GameObject go, int layer)
        {
            Transform[] all = go.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < all.Length; i++)
            {
                all[i].gameObject.layer = layer;
            }
        }
    }
}
