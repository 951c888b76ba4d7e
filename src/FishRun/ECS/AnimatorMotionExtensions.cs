using FishRun.Utils;

namespace FishRun.ECS.Components.Battle
{
    /// <summary>
    /// Motion-flag helpers in extension form, as UAnimator calls them.
    /// </summary>
    public static class AnimatorMotionExtensions
    {
        /// <summary>
        /// True when any bit of motion is set in origin.
        /// </summary>
        public static bool HasAnimatorMotion(this AnimatorMotionType origin, AnimatorMotionType motion)
        {
            return BattleUtils.HasAnimatorMotion(origin, motion);
        }

        /// <summary>
        /// Sets (isAdd) or clears a motion flag on the entity's Animation component.
        /// </summary>
        public static void ReplaceAinmatorMotion(this GameEntity entity, AnimatorMotionType motionType, bool isAdd)
        {
            BattleUtils.ReplaceAinmatorMotion(entity, motionType, isAdd);
        }
    }
}
