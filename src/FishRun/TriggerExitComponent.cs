/*
 * Exit TriggerData list, emptied by TriggerCleanupSystem on flagged entities.
 */
using Entitas;
using System.Collections.Generic;

namespace FishRun {
    [Game]
    public class TriggerExitComponent : IComponent {
        public List<TriggerData> value;
    }
}
