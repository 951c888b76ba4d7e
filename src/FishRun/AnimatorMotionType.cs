using System;

namespace FishRun
{
    /// <summary>
    /// Motion flags of an entity's Animation component. Several can be set at once (BattleUtils
    /// adds them with | and removes them with &amp; ~), so each motion is one bit; UAnimator picks
    /// the clip by testing them in its own priority order.
    /// </summary>
    [Flags]
    public enum AnimatorMotionType
    {
        None = 0,
        Stand = 1 << 0,
        Run = 1 << 1,
        Attack = 1 << 2,
        Bite = 1 << 3,
        Injure = 1 << 4,
        Die = 1 << 5,
        Roll = 1 << 6,
        Rush = 1 << 7,
        Slow = 1 << 8,
    }
}
