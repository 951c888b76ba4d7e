/*
 * God buff: marks the owner with isGod while it is active. Removal also detaches the effect named
 * "effect_god" from the owner before clearing the flag.
 */
using Framework.Utils;
using UnityEngine;

public class GodBuffExecutor : BuffExecutor
{

    public GodBuffExecutor() {}

    public override BuffType GetBuffType()
    {
        return BuffType.God;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isGod = true;
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.ReplaceEffectRemoveByName("effect_god");
        owner.isGod = false;
    }

    protected override void OnTick(GameEntity buff)
    {
    	
    }
}
