using FishRun;
using UnityEngine;

namespace DrariRia.Utils
{
    /// <summary>
    /// The battle helpers that MoveSystem, PositionUpdateSystem and CCTriggerDetectionSystem reach
    /// through this namespace. They forward to FishRun.Utils.BattleUtils, so every system cuts
    /// positions and sets motion flags the same way, as the lock-step needs.
    /// </summary>
    public static class BattleUtils
    {
        /// <summary>
        /// Keeps 5 decimals, dropping the rest toward zero: 1.234567 gives 1.23456.
        /// </summary>
        public static float CutOff5(float value)
        {
            return FishRun.Utils.BattleUtils.CutOff5(value);
        }

        /// <summary>
        /// Cuts each component in place.
        /// </summary>
        public static void CutOff5(ref Vector3 value)
        {
            FishRun.Utils.BattleUtils.CutOff5(ref value);
        }

        /// <summary>
        /// Sets (isAdd) or clears one motion flag; the Animation component is replaced only when
        /// the flags change, and an entity without one is left alone.
        /// </summary>
        public static void ReplaceAinmatorMotion(GameEntity entity, AnimatorMotionType motionType, bool isAdd)
        {
            FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(entity, motionType, isAdd);
        }
    }
}
