/*
 * Remaining time, lowered each step and removed once it goes below zero.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Null = JetBrains.Annotations.NotNullAttribute;

namespace FishRun {
    [Game]
    public class TimerComponent : IComponent {
        public float value;
    }
}
