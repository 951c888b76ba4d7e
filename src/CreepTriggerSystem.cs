/*
 * Each frame, resolves collisions between creeps by comparing every live pair on the flat position
 * plane. When two creeps are close enough, the one with the lower priEnergy dies and the other
 * plays a bite and switches to the Xiaohua status. It works on a snapshot array of the Creep
 * group, so a kill made earlier in the loop is seen by later pairs.
 */
using Crystal;
using DG.Tweening;
using Entitas;
using FishRun;
using FishRun.Utils;
using UnityEngine;

public sealed class CreepTriggerSystem : IExecuteSystem
{
    readonly Contexts _contexts;
    readonly Services _services;
    readonly IGroup<GameEntity> _npcs;

    public CreepTriggerSystem(Contexts contexts, Services services)
    {
        _contexts = contexts;
        _services = services;

        _npcs = contexts.game.GetGroup(GameMatcher.Creep);
    }

    public void Execute()
    {
        var entities = _npcs.GetEntities();
        for (int i = 0; i < entities.Length; i++)
        {
            if (entities[i].isDead) continue;
            // Checks pairs with j > i only, so each pair is compared once, for n(n-1)/2 checks per
            // frame.
            for (int j = i + 1; j < entities.Length; j++)
            {
                // Entity i may have died against an earlier j, so it stops being compared.
                if (entities[i].isDead) break;
                if (entities[j].isDead) continue;
                // The squared-distance test avoids a square root, and 2 means a real distance
                // below about 1.41 units.
                if (Vector3.SqrMagnitude(entities[i].position.value - entities[j].position.value) < 2)
                {
                    NpcStruct struct1 = entities[i].creepStruct.value;
                    NpcStruct struct2 = entities[j].creepStruct.value;
                    // Equal priEnergy matches neither branch, so both creeps stay alive.
                    if (struct1.priEnergy < struct2.priEnergy)
                    {
                        DGameUtil.SubCount(entities[i]);
                        entities[i].isDead = true;
                        
                       
                        BattleUtils.ReplaceAinmatorMotion(entities[i], AnimatorMotionType.Die, true);
                        // The winner is not marked dead, so it can eat further creeps later in the
                        // same pass.
                        entities[j].ReplaceDelayToClear(struct2.stopTime);
                        entities[j].ReplaceCreepStatus(CreepStatus.Xiaohua);
                        BattleUtils.ReplaceAinmatorMotion(entities[j], AnimatorMotionType.Bite, true);
                    }
                    else if (struct1.priEnergy > struct2.priEnergy)
                    {
                        DGameUtil.SubCount(entities[j]);
                        entities[j].isDead = true;
                       
                        BattleUtils.ReplaceAinmatorMotion(entities[j], AnimatorMotionType.Die, true);
                        entities[i].ReplaceDelayToClear(struct1.stopTime);
                        entities[i].ReplaceCreepStatus(CreepStatus.Xiaohua);
                        BattleUtils.ReplaceAinmatorMotion(entities[i], AnimatorMotionType.Bite, true);
                    }
                }
            }
        }
    }
}
