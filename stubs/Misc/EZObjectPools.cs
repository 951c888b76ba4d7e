// Stand-in for the EZ Object Pools asset (locally extended with ReCycleGameObject): pooled objects return to their pool.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    // A pool of clones of one template. Objects handed out are active; recycled ones wait inactive.
    public class EZObjectPool
    {
        private readonly Stack<PooledObject> _available = new Stack<PooledObject>();

        public EZObjectPool(GameObject template)
        {
            Template = template;
        }

        public GameObject Template { get; }

        public GameObject TryGetNextObject(Vector3 position, Quaternion rotation)
        {
            PooledObject pooled = null;
            while (_available.Count > 0 && !pooled)
            {
                pooled = _available.Pop();
            }
            if (!pooled)
            {
                GameObject clone = Object.Instantiate(Template);
                pooled = clone.GetComponent<PooledObject>();
                if (!pooled)
                {
                    pooled = clone.AddComponent<PooledObject>();
                }
                pooled.ParentPool = this;
            }
            pooled.transform.position = position;
            pooled.transform.rotation = rotation;
            pooled.gameObject.SetActive(true);
            return pooled.gameObject;
        }

        internal void Return(PooledObject pooled)
        {
            if (!_available.Contains(pooled))
            {
                _available.Push(pooled);
            }
        }
    }

    public class PooledObject : MonoBehaviour
    {
        public EZObjectPool ParentPool;

        // Deactivates the object and gives it back to its pool (if it came from one).
        public void ReCycleGameObject()
        {
            gameObject.SetActive(false);
            if (ParentPool != null)
            {
                ParentPool.Return(this);
            }
        }
    }
}
