/*
 * Keeps a list of Buffs and ticks them. Update releases and removes expired entries and advances
 * the others. AddBuff creates a Buff and appends it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using WELRARIO.Network;

namespace Obsolete
{
    /// <summary>
    /// 挂多个buff上去
    /// </summary>
    public class BuffComponent
    {
        public List<Buff> m_buffs;

        public BuffComponent()
        {
            m_buffs = new List<Buff>();
        }
        public void Start()
        {

        }

        public void Update(float deltaTime)
        {
            for (int i = 0; i < m_buffs.Count; i++)
            {
                var v = m_buffs[i];
                if (v != null)
                {
                    if (v.isExpired())
                    {
                        ReleaseBuff(v);
                        // After RemoveAt the next buff shifts into slot i, so i is stepped back to
                        // visit it. An expired buff is removed before it would be updated again.
                        // Null entries are skipped but stay in the list.
                        m_buffs.RemoveAt(i);
                        i--;
                        continue;
                    }

                    v.Update(deltaTime);
                }
            }
        }

        public void AddBuff(float startTime, float endTime, Action attachEvent, Action detachEvent)
        {
            var buff = new Buff();
            buff.Create(startTime, endTime, attachEvent, detachEvent);
            m_buffs.Add(buff);
        }

        void ReleaseBuff(WELRARIO.Entity.Factory.EntityObject entity)
        {
            entity.ReleaseInFactory();
        }
    }
}
