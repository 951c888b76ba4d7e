/*
 * Entitas Game components for an entity's transform and motion state. Position and rotation carry
 * Event(Self), so Entitas generates listeners on that entity that fire when either is replaced;
 * LostControl is a flag with no data.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    [Game, Event(EventTarget.Self)]
    public class PositionComponent : IComponent
    {
        public UnityEngine.Vector3 value;
    }

    [Game, Event(EventTarget.Self)]
    public class RotationComponent : IComponent
    {
        public UnityEngine.Quaternion value;
    }

    [Game]
    public class ScaleComponent : IComponent
    {
        public UnityEngine.Vector3 value;
    }

    [Game]
    public class SpeedComponent : IComponent
    {
        public float value;
    }

    [Game]
    public class LostControlComponent : IComponent
    {
    }
}
