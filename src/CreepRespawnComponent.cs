/*
 * Flag component for game entities with no data.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CreepRespawnComponent : IComponent
{
}
