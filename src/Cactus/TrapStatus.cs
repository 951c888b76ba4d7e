namespace Cactus
{
    /// <summary>
    /// State of a spike trap. A new, restored or reset trap is Active, and the claim and eat
    /// checks test the same free state as None (CharacterDetectionSystem, CreepDetectionSystem)
    /// or Normal (CCTriggerDetectionSystem), so the three names are one value. Belong: claimed by
    /// the player in targetId; Eat: eaten by a creep, waiting to restore; Invalid: out of play.
    /// </summary>
    public enum TrapStatus
    {
        Active = 0,
        None = Active,
        Normal = Active,
        Belong = 1,
        Eat = 2,
        Invalid = 3,
    }
}
