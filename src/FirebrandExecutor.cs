/*
 * Firebrand buff: sets the owner's isFirebrand flag for the buff's lifetime and tells the local
 * player's UI when the buff is added. It sends no progress or removal notice.
 */
using Framework.Logger;
using Framework.Utils;
using UnityEngine;

public class FirebrandExecutor : BuffExecutor
{
    public FirebrandExecutor()
    { }

    BuffStruct _buffStruct;
    public override BuffType GetBuffType()
    {
        return BuffType.Firebrand;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isFirebrand = true;
        if(owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
        	AppFacade.SendNotification("Battle_Add_Buff", GetBuffType());
        }
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isFirebrand = false;
    }

    protected override void OnTick(GameEntity buff)
    {
    }
}
