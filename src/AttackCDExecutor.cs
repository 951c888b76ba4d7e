/*
 * AttackCD buff: it marks the owner as on attack cooldown. For the local player's character, it
 * reports the fraction of cooldown left on each tick.
 */
using Framework.Logger;
using Framework.Utils;
using UnityEngine;

public class AttackCDExecutor : BuffExecutor
{
    public AttackCDExecutor()
    { }

    public override BuffType GetBuffType()
    {
        return BuffType.AttackCD;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAttackCD = true;
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAttackCD = false;
        if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
            // Zero tells the display that the cooldown is over.
            AppFacade.SendNotification("Battle.AttackCD", 0f);
        }
    }

    protected override void OnTick(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        if (owner.isCharacter && owner.hasOwner && owner.owner.value.isLocal)
        {
            // Remaining time over duration: with duration 2 and time 0.5 it sends 1.5 / 2 = 0.75.
            float time = buff.duration.value-buff.time.value;
            AppFacade.SendNotification("Battle.AttackCD", time/buff.duration.value);
        }
    }
}
