namespace FishRun
{
    /// <summary>
    /// Phases of the battle day, in the order the newbie config lists their lengths.
    /// </summary>
    public enum DayStatus
    {
        Noon,
        Dusk,
        Night,
        Morning,
    }
}
