namespace FishRun
{
    /// <summary>
    /// What a Target step waits for, parsed by name from NewBieConfig.Condition. None means no
    /// goal is pending.
    /// </summary>
    public enum NewBieTarget
    {
        None,
        Upgrade,
        EatOther,
        Bited,
        Escape,
        ShowNight,
        ShowEnd,
    }
}
