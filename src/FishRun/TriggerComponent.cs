/*
 * ITrigger that detection compares, by reference, against the collider's own ITrigger.
 */
using Entitas;
using UnityEngine;

namespace FishRun {
    [Game]
    public class TriggerComponent : IComponent {
        public ITrigger value;
    }
}
