using UnityEngine;

namespace ECS
{
    /// <summary>
    /// The GameObject side of an entity (UView and its subclasses). Id is the entity id, so a
    /// collider found by a physics query leads back to its entity through GetEntityWithId.
    /// </summary>
    public interface IView
    {
        int Id { get; set; }

        Vector3 Scale { get; set; }

        Transform Transform { get; }

        void InitView(Contexts contexts, GameEntity entity);

        void BindChild();
    }
}
