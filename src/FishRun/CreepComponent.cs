/*
 * Flag component that marks creeps, plus components holding each creep's NpcStruct config and its
 * CreepStatus.
 */
using Config;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    [Game]
    public class CreepComponent : IComponent
    {
    }

    [Game]
    public class CreepStructComponent : IComponent
    {
        public NpcStruct value;
    }

    [Game]
    public class CreepStatusComponent : IComponent
    {
        public CreepStatus value;
    }
}
