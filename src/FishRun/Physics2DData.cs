/*
 * Entitas components for 2D physics: two unique Phys-context entries hold the step's raw trigger
 * list and the keyed record of ongoing contacts, and two Game components carry an entity's 2D hit
 * data and its trigger.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
namespace FishRun
{
    [Phys, Unique]
    public class RawTrigger2DDataComponent : IComponent
    {
        public List<TriggerData> value;
    }
    [Phys, Unique]
    public class Trigger2DRecordComponent : IComponent
    {
        public Dictionary<long,TriggerData> value;
    }
    [Game]
    public class HitData2DComponent : IComponent
    {
        public Collision2DData value;
    }
    [Game]
    public class Trigger2DComponent : IComponent
    {
        public ITrigger2D value;
    }
}
