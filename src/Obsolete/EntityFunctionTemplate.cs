using System.Collections.Generic;
using UnityEngine;
using Entitas;
using WELRARIO.Res;
namespace Obsolete
{
    public class EntityFunctionTemplate
    {
        public static void EnforceNonPenetrationContraint<T>(T entity, List<T> others) where T : BaseGameEntity
        {
            foreach (var entityObject in others)
            {
                //make sure we don't check against this entity
                if (entityObject == entity) continue;

                Vector2 dir = entity.position - entityObject.position;

                float dist = dir.magnitude;
                // A positive diff is overlap. The entity moves along the line from the other
                // centre until the radii just touch. Example: radii 1 and 1 at distance 1.5 moves
                // it 0.5 further away. The other entity is not moved.
                float diff = entityObject.boundingRadius + entity.boundingRadius - dist;
                if (diff >= 0 && dist > 0)
                {
                    //move the entity a distance away equivalent to the amount of overlap.
                    entity.position += (dir / dist) * diff;
                }
            }
        }
    }
}
