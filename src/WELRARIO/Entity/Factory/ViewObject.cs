/*
 * Base MonoBehaviour for pooled views: CreateInFactory stores the recycle key and binds the view
 * to an entity, ReleaseInFactory hands control to the subclass, and Dispose destroys the game
 * object.
 */
using System;
using UnityEngine;

namespace WELRARIO.Entity.Factory
{
    public abstract class ViewObject : MonoBehaviour, IRecyclableObject
    {
        private string m_recycleType;

        internal void CreateInFactory(EntityObject entity, string recycleType)
        {
            // The key comes from the caller, unlike EntityObject, which uses its type name.
            m_recycleType = recycleType;
            this.Create(entity);
        }

        internal void ReleaseInFactory()
        {
            Release();
        }

        public string GetRecycleType()
        {
            return m_recycleType;
        }

        protected abstract void Create(EntityObject entity);

        protected abstract void Release();

        public void Dispose()
        {
             
            try
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
            catch (Exception)
            {
            }

        }
    }
}
