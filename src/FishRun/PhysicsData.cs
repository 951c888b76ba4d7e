/*
 * Entitas components that hold an entity's collider wrapper, its latest 3D collision data and a
 * list of entities it has hit.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ECS;
namespace FishRun
{
    [Game]
    public class ColliderComponent : IComponent
    {
        public ICollider value;
    }
    public class HitDataComponent : IComponent
    {
        public CollisionData value;
    }
    public class HitRecordsComponent : IComponent
    {
        public List<GameEntity> value;
    }
}
