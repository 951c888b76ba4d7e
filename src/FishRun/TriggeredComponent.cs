/*
 * Flag that TriggerCleanupSystem clears together with the enter list.
 */
using Entitas;

namespace FishRun {
    [Game]
    public class TriggeredComponent : IComponent { }
}
