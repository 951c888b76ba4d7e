/*
 * Assembles the creep systems into one Feature, which runs them in the order added. PVP play mode
 * swaps in CreepDetection2System and CreepTarget2System for the detection and targeting steps.
 */
using Entitas;

namespace FishRun
{
    public class CreepSystems : Feature
    {

        public CreepSystems(Contexts contexts, Services services)
        {
            Add(new InitCreepSystem(contexts, services));
            if(FishRun.GameConsts.playMode == FishRun.PlayMode.PVP)
            {
                Add(new CreepDetection2System(contexts, services));
            }
            else
            {
                Add(new CreepDetectionSystem(contexts, services));
            }

            Add(new CreepTriggerSystem(contexts, services));
            if(FishRun.GameConsts.playMode == FishRun.PlayMode.PVP)
            {
                Add(new CreepTarget2System(contexts));
            }
            else
            {
                Add(new CreepTargetSystem(contexts));
            }
            Add(new CreepAISystem(contexts, services));
            Add(new CreepRespawnSystem(contexts, services));
            // The runaway and status systems come after targeting, so the runawayTime and status
            // changes made there are handled later in the same pass.
            Add(new CreepRunawaySystem(contexts, services));
            Add(new CreepStatusSystem(contexts,services));
            Add(new CreepManaSystem(contexts,services));
        }
    }
}
