/*
 * A timed effect driven by an internal clock. Create sets the start and end times and the
 * callbacks and puts the state back to None. Each Update may move the state None→Started→Ended,
 * calling the attach callback on entering Started and the detach callback on entering Ended.
 * isExpired reports Ended so an owner can drop the buff.
 */
using WELRARIO.Entity.Factory;
using System;

namespace Obsolete
{
    public class Buff : EntityObject
    {
        float m_startTime;

        float m_endTime;

        Action m_attachEvent;

        Action m_detachEvent;

        float m_currentTime = 0;

        BuffType m_state = BuffType.None;
        public Buff()
        {

        }

        public void Create(float startTime, float endTime, Action attachEvent, Action detachEvent)
        {
            m_startTime = startTime;
            m_endTime = endTime;
            m_attachEvent = attachEvent;
            m_detachEvent = detachEvent;
            m_currentTime = 0;
            m_state = BuffType.None;
        }

        public void Start()
        {
            // Only the clock is rewound; the state stays where it was.
            m_currentTime = 0;
        }

        public void Update(float deltaTime)
        {
            // The clock is checked before deltaTime is added, and at most one transition happens
            // per call. With startTime 0, the first Update (clock 0) does not start the buff
            // because the test is strict; the second one does.
            if (m_state == BuffType.None)
            {
                if (m_currentTime > m_startTime)
                {
                    m_state = BuffType.Started;
                    if (m_attachEvent != null)
                    {
                        m_attachEvent();
                    }
                }
            }
            else if (m_state == BuffType.Started)
            {
                if (m_currentTime > m_endTime)
                {
                    m_state = BuffType.Ended;
                    if (m_detachEvent != null)
                    {
                        m_detachEvent();
                    }
                }
            }

            m_currentTime += deltaTime;
        }

        public bool isExpired()
        {
            return m_state == BuffType.Ended;
        }
        protected override void Release()
        {
            
        }
    }
}
