/*
 * Accelerate buff: while it is active, the owner's isAccelerate flag is set and the Rush animator
 * motion is switched on. Removal switches both off.
 */
using Framework.Logger;
using Framework.Utils;
using UnityEngine;

public class AccelerateBuffExecutor : BuffExecutor
{

    public AccelerateBuffExecutor() { }

    public override BuffType GetBuffType()
    {
        return BuffType.Accelerate;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAccelerate = true;
        FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(owner, FishRun.AnimatorMotionType.Rush, true);
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isAccelerate = false;
        FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(owner, FishRun.AnimatorMotionType.Rush, false);

    }

    /// <summary>
    /// Nothing happens per tick; the effect lasts from add until remove.
    /// </summary>
    protected override void OnTick(GameEntity buff)
    {
    }
}
