/*
 * Unique link to the local player's entity; TrapStatusSystem reads its playerId.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using JetBrains.Annotations;

[Game][Unique] public class LocalPlayerComponent : IComponent {
    public GameEntity value;
}
