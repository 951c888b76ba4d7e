/*
 * Forwards movement to a PlayerBase. With strategy 0, the default, Update calls the entity's
 * SteeringUpdate and SetTarget passes the target to its steering; any other strategy makes both
 * calls do nothing. Update does not use deltaTime.
 */
using WELRARIO.Log;
using UnityEngine;

namespace Obsolete
{
    /// <summary>
    ///通过外界输入 可以驱动实体
    /// </summary>
    public class MovementComponent
    {
        PlayerBase m_entity;

        int m_strategy;

        public MovementComponent(PlayerBase entity, int strategy = 0)
        {
            m_entity = entity;
            m_strategy = strategy;
        }

        public void Update(float deltaTime)
        {
            if (m_strategy == 0)
            {
                m_entity.SteeringUpdate();
            }
        }

        public void SetTarget(Vector2 target)
        {
            if (m_strategy == 0)
            {
                m_entity.steering.SetTarget(target);
            }
        }
    }
}
