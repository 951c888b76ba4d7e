/*
 * LostControl buff: sets the owner's isLostControl flag when added and clears it when removed. It
 * has no per-tick work and sends no notifications.
 */
using UnityEngine;

public class LostControlExecutor: BuffExecutor
{
    public LostControlExecutor() { }

    public override BuffType GetBuffType()
    {
        return BuffType.LostControl;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isLostControl = true;
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isLostControl = false;
    }

    protected override void OnTick(GameEntity buff)
    {
    }
}
