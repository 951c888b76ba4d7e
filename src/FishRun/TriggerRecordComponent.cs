/*
 * Overlaps remembered across frames, keyed by targetId, for Enter, Stay and Exit.
 */
using Entitas;
using System.Collections.Generic;
using FishRun;

namespace FishRun {
    [Game]
    public class TriggerRecordComponent : IComponent {
        public Dictionary<int, TriggerData> value;
    }
}
