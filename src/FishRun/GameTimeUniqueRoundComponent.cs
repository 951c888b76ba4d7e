/*
 * Holds, as one unique status value, how many times GameTimeSystem has wrapped past the end of its
 * time list.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using FishRun.Components.Battle;
using FishRun.ECS.Components.Battle;
using FishRun.ECS.Status;

namespace FishRun
{
    [Status, Unique]
    public class GameTimeUniqueRoundComponent : IComponent
    {
        public int value;
    }
}
