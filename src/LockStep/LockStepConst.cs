/*
 * Timing constants for the lock-step loop. fixedTime converts client step counts into battle
 * seconds.
 */
using UnityEngine;

namespace LockStep
{
    public static class LockStepConst
    {
        public static float fixedTime = .02f;
        public static float OptimizeFixedTime = .2f;
    }
}
