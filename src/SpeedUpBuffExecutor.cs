/*
 * SpeedUp buff: sets isSpeedUp and switches on the Rush animator motion while active, and removal
 * clears both. It behaves like the Accelerate buff but uses its own flag.
 */
using UnityEngine;

public class SpeedUpBuffExecutor : BuffExecutor
{

    public SpeedUpBuffExecutor() { }

    public override BuffType GetBuffType()
    {
        return BuffType.SpeedUp;
    }

    protected override void OnAdd(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isSpeedUp = true;
        FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(owner, FishRun.AnimatorMotionType.Rush, true);
    }

    protected override void OnRemove(GameEntity buff)
    {
        GameEntity owner = buff.target.value;
        owner.isSpeedUp = false;
        FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(owner, FishRun.AnimatorMotionType.Rush, false);
    }

    protected override void OnTick(GameEntity buff)
    {
    }
}
