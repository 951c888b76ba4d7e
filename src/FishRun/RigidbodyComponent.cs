/*
 * Wraps an IRigidbody; having it enrolls the entity in both detection systems.
 */
using Entitas;
using UnityEngine;

namespace FishRun {
    [Game]
    public class RigidbodyComponent : IComponent {
        public IRigidbody value;
    }
}
