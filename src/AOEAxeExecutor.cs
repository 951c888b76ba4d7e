/*
 * Buff behaviour for the AOEAxe type. Adding the buff sets the owner's isAOEAxe flag, removing it
 * clears the flag, and each tick reports how much of the buff is left. The axe colour and buff
 * progress notifications go out only when the owner is a character whose owner entity is local.
 */
using Framework.Logger;
using Framework.Utils;
using UnityEngine;

public class AOEAxeExecutor : BuffExecutor
{
    public AOEAxeExecutor()
    { }

    BuffStruct _buffStruct;
    public override BuffType GetBuffType()
    {
        return BuffType.AOEAxe;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAOEAxe = true;
        
		// Like the other checks, this one tests hasOwner before reading owner.owner.
		if(owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
        	AppFacade.SendNotification("Battle_Change_Axe_Color", true);
            AppFacade.SendNotification("Battle_Add_Buff", GetBuffType());           
        }
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAOEAxe = false;
        
		if(owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
        	AppFacade.SendNotification("Battle_Change_Axe_Color", false);
        }
    }

    protected override void OnTick(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        // If something else has cleared isAOEAxe while the buff is still active, elapsed time is
        // pushed to the full duration, so the progress sent below drops to 0.
        if(!owner.isAOEAxe)
        {
        	buff.time.value = buff.duration.value;
        }
		if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
            // Progress is the fraction of time remaining: with duration 10 and time 4 it sends 1 -
            // 0.4 = 0.6.
            AppFacade.SendNotification("Battle_Change_Buff", new BuffVo { buffType = GetBuffType(), value = 1 - buff.time.value / buff.duration.value });
        }
    }
}
