/*
 * Reacts whenever a creep's Mana component is added or replaced and shows or removes its hurt
 * effects by mana band. Which effects are used depends on the creep's npcID. The effects are named
 * in the creep config's HurtEffects list: npcID 1 and 2 read entry 0, and npcID 3 reads entries 0
 * and 1. Effects are shown by ReplaceEffectName, skipped when the effect container already holds
 * them, and removed by adding an EffectRemoveByName request.
 */
using System.Collections.Generic;
using Config;
using Entitas;
using FishRun;
using UnityEngine;

public class CreepManaSystem : ReactiveSystem<GameEntity>
{
    private readonly DPlayerStruct _playerStruct;
    public CreepManaSystem(Contexts contexts, Services services) : base(contexts.game)
    {
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    protected override void Execute(List<GameEntity> entities)
    {
        for (int i = 0; i < entities.Count; i++)
        {
            var e = entities[i];

            NpcStruct npcDTO = e.creepStruct.value;
            float mana = e.mana.value;
            // A dead creep with npcID 1 gets its first hurt effect when it is not already shown;
            // dead creeps of every other npcID are skipped.
            if (npcDTO.npcID == 1 && e.isDead)//小特效。没有死亡，而且显示，死亡了，消失。
            {
                List<string> effectList = npcDTO.HurtEffects;
                string diedeffect = effectList[0];
                if (e.hasEffectContainer && e.effectContainer.effects.ContainsKey(diedeffect))
                {
                }
                else
                {
                    e.ReplaceEffectName(diedeffect);
                }
            }
            else
            {
                if (e.isDead)
                    continue;

                if (npcDTO.npcID == 2)//小等电，白烟效果
                {
                    string diedeffect = npcDTO.HurtEffects[0];
                    float cruise = npcDTO.energyToCruise;
                    // For npcID 2, mana above energyToCruise removes the effect, mana above
                    // NPCLimitMana and up to cruise shows it, and mana at or below NPCLimitMana
                    // changes nothing.
                    if (mana > cruise)//巡航范围，这附近有角色。不要开大
                    {
                        if (e.hasEffectContainer && e.effectContainer.effects.ContainsKey(diedeffect))
                        {
                            e.AddEffectRemoveByName(diedeffect);
                        }
                    }
                    else if (mana > npcDTO.NPCLimitMana && mana <= cruise)
                    {
                        if (e.hasEffectContainer && e.effectContainer.effects.ContainsKey(diedeffect))
                        {

                        }
                        else
                        {
                            e.ReplaceEffectName(diedeffect);
                        }
                    }
                }
                else if (npcDTO.npcID == 3)
                {
                    var effectList = npcDTO.HurtEffects;
                    float priEnergy = npcDTO.priEnergy;//每人，都不要开大
                    float cruise = npcDTO.energyToCruise;//巡航范围，这附近有角色。不要开大
                    // Example with priEnergy 100, cruise 50 and NPCLimitMana 10: mana 120 removes
                    // the effects, 70 shows effect 0, 30 shows effect 1, and 5 changes nothing.
                    if (mana >= priEnergy)
                    {
                        if (e.hasEffectContainer)
                        {
                            // The second removal also requires that no removal is pending, so at
                            // most one of the two effects is queued for removal per run.
                            if (!e.hasEffectRemoveByName && e.effectContainer.effects.ContainsKey(effectList[0]))
                            {
                                e.AddEffectRemoveByName(effectList[0]);
                            }
                            if (!e.hasEffectRemoveByName && e.effectContainer.effects.ContainsKey(effectList[1]))
                            {
                                e.AddEffectRemoveByName(effectList[1]);
                            }
                        }
                    }
                    else if (mana >= cruise && mana < priEnergy)
                    {
                        // In the middle band effect 0 is shown and effect 1 is removed; the lower
                        // band below does the reverse.
                        if (e.hasEffectContainer && e.effectContainer.effects.ContainsKey(effectList[0]))
                        {

                        }
                        else
                        {
                            e.ReplaceEffectName(effectList[0]);
                        }

                        if (e.hasEffectContainer && e.effectContainer.effects.ContainsKey(effectList[1]))
                        {
                            e.AddEffectRemoveByName(effectList[1]);
                        }
                    }
                    else if (mana > npcDTO.NPCLimitMana && mana < cruise)
                    {
                        if (e.hasEffectContainer && e.effectContainer.effects.ContainsKey(effectList[1]))
                        {

                        }
                        else
                        {
                            e.ReplaceEffectName(effectList[1]);
                        }
                        if (e.hasEffectContainer && e.effectContainer.effects.ContainsKey(effectList[0]))
                        {
                            e.AddEffectRemoveByName(effectList[0]);
                        }
                    }

                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isCreep;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // The collector fires on Mana changes for any entity; Filter then keeps only creeps.
        return context.CreateCollector(GameMatcher.Mana);
    }
}
