/*
 * Data-less flag component in the game context; its presence is the marker.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Null = JetBrains.Annotations.NotNullAttribute;

[Game]
public class CheeseComponent : IComponent {
}
