/*
 * Flag that TriggerCleanupSystem clears together with the exit list.
 */
using Entitas;

namespace FishRun {
    [Game]
    public class TriggerExitedComponent : IComponent { }
}
