/*
 * Maps BuffType to a buff entity; each type holds at most one.
 */
using System.Collections.Generic;
using Entitas;

namespace FishRun
{
    [Game]
    public class BuffContainerComponent : IComponent
    {
        public Dictionary<BuffType, GameEntity> value;
    }
}
