/*
 * AccelerateCD buff: while active, it scales a character's turbo mana cost ratio by the map's
 * TurboRatio and reports the resulting mana cost to the local player's UI. Map settings are read
 * once per executor instance from the map entry looked up by ID "1".
 */
using Framework.Utils;
using UnityEngine;

public class AccelerateCDExecutor : BuffExecutor
{
    /// <summary>
    /// Map settings read in the constructor and shared by every call; they supply TurboRatio and
    /// TurboConsumeMana.
    /// </summary>
    private readonly MapStruct _mapStruct;
    public AccelerateCDExecutor()
    {
        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
    }

    public override BuffType GetBuffType()
    {
        return BuffType.AccelerateCD;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAccelerateCD = true;
        if(owner.isCharacter)
        {
        	// The ratio is multiplied; OnRemove sets it back to 1, so re-adding the buff does not
        	// compound it.
        	owner.turboConsumeManaRadio.value *= _mapStruct.TurboRatio;
        }
        if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
            AppFacade.SendNotification("Battle_Add_Buff", GetBuffType());
            // The value sent is the cost after scaling: with ratio 1, TurboRatio 0.5 and
            // TurboConsumeMana 20, it sends 0.5 * 20 = 10.
            AppFacade.SendNotification("Battle_TURBO_MANA", owner.turboConsumeManaRadio.value * _mapStruct.TurboConsumeMana);
        }
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAccelerateCD = false;
        // The ratio goes back to 1 whenever the buff is removed, whether or not it has run its
        // full time.
        if (owner.isCharacter)
        {
        	owner.turboConsumeManaRadio.value = 1;
        }
        if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
            // This is sent after the reset above, so it reports the base cost, ratio 1 times
            // TurboConsumeMana.
            AppFacade.SendNotification("Battle_TURBO_MANA", owner.turboConsumeManaRadio.value * _mapStruct.TurboConsumeMana);
            AppFacade.SendNotification("Battle_Change_Buff", new BuffVo { buffType = GetBuffType(), value = 0 });
        }
    }

    protected override void OnTick(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
            // Progress runs from 1 at the start down to 0 at the end; time 3 of duration 12 gives
            // 0.75.
            AppFacade.SendNotification("Battle_Change_Buff", new BuffVo { buffType = GetBuffType(), value = 1 - buff.time.value / buff.duration.value });
        }
    }
}
