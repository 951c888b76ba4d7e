/*
 * Registry that maps entity IDs to BaseGameEntity instances and is reached through
 * Singleton<EntityManager>.Instance. Registering an ID that is already present replaces the
 * earlier entity. Looking up an unknown or null-mapped ID returns null rather than throwing. Reset
 * empties the map.
 */
using WELRARIO.Network;
using System.Collections.Generic;
using UnityEngine;

namespace Obsolete
{
    public class EntityManager:Singleton<EntityManager>
    {
        Dictionary<int, BaseGameEntity> m_entityMap;
        public EntityManager()
        {
            m_entityMap = new Dictionary<int, BaseGameEntity>();
        }

        public void RegisterEntity(BaseGameEntity entity)
        {
            m_entityMap[entity.ID] = entity;
        }

        public BaseGameEntity GetEntityFromID(int id)
        {
            if (m_entityMap.ContainsKey(id) && m_entityMap[id] != null)
            {
                return m_entityMap[id];
            }
            return null;
        }

        public void RemoveEntity(int id)
        {
            m_entityMap.Remove(id);
        }

        public void Reset()
        {
            m_entityMap.Clear();
        }
    }
}
