/*
 * Shield buff: on add it sets the owner's shield to the first configured buff parameter, and on
 * remove it sets the shield to 0. Each tick it ends the buff's progress once the shield is used up
 * and reports what is left to the local player's UI.
 */
using Framework.Logger;
using Framework.Utils;
using UnityEngine;

public class ShieldExecutor : BuffExecutor
{
    public ShieldExecutor() { }


    public override BuffType GetBuffType()
    {
        return BuffType.Shield;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        // BuffParams[0] is truncated to int, so 2.9 gives a shield of 2.
        owner.ReplaceShield((int)buffStruct.BuffParams[0]);
        if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
        	AppFacade.SendNotification("Battle_Add_Buff", GetBuffType());
        }
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.ReplaceShield(0);
    }

    protected override void OnTick(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        if(owner.shield.value<=0)
        {
        	// A shield at or below zero pushes elapsed time to the full duration, so the progress
        	// sent below reads 0.
        	buff.time.value = buff.duration.value;
        }
        if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
            AppFacade.SendNotification("Battle_Change_Buff", new BuffVo { buffType = GetBuffType(), value = 1 - buff.time.value / buff.duration.value });
        }
    }
}
