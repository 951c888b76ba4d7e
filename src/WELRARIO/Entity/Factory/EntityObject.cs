/*
 * Base for pooled entities: a factory calls InstanceInFactory when handing one out and
 * ReleaseInFactory when taking it back, and the released flag limits the subclass Release to once
 * per cycle.
 */
using UnityEngine;

namespace WELRARIO.Entity.Factory
{
    public abstract class EntityObject : IRecyclableObject
    {
        // 执行完ReleaseInFactory函数后，从EntityFactory返回回来的对象。
        private bool m_isReleased = false;

        public bool IsReleased
        {
            get { return m_isReleased; }
        }

        internal void InstanceInFactory()
        {
            m_isReleased = false;
        }

        internal void ReleaseInFactory()
        {
            // 这里确保Release只会调用一次。
            if (m_isReleased == false)
            {
                Release();

                m_isReleased = true;
            }
        }

        protected abstract void Release();

        public virtual Vector3 Position()
        {
            return Vector3.zero;
        }

        public string GetRecycleType()
        {
            // The full type name is the pool key, so each concrete subclass gets its own stack in
            // Recycler.
            return this.GetType().FullName;
        }

        public void Dispose()
        {

        }
    }
}
