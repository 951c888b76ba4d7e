/*
 * Pools idle recyclable objects in one stack per recycle type: Push files an object under its
 * type, Pop hands one back or null, and Release disposes all idle objects.
 */
using System.Collections.Generic;

namespace WELRARIO.Entity.Factory
{

    public class Recycler 
    {
        //管理所有释放的对象
        private static DictionaryEx<string, Stack<IRecyclableObject>> m_poolIdleObject;

        public Recycler() 
        {
            m_poolIdleObject = new DictionaryEx<string, Stack<IRecyclableObject>>();
        }

        public void Release() {
            
            
            foreach (var pi in m_poolIdleObject) {
                
                foreach (var item in pi.Value)
                {
                    item.Dispose();
                }

                pi.Value.Clear();
            }
        }

        public void Push(IRecyclableObject obj) {
            var type = obj.GetRecycleType();

            // DictionaryEx returns null for an unknown key, so the first push of a type creates
            // its stack.
            var stack = m_poolIdleObject[type];

            if (stack == null) {
                stack = new Stack<IRecyclableObject>();
                m_poolIdleObject.Add(type, stack);
            }

            stack.Push(obj);
        }

        public IRecyclableObject Pop(string type) {
            var stack = m_poolIdleObject[type];

            if (stack != null && stack.Count > 0) {
                return stack.Pop();
            }

            return null;
        }

    }
}
