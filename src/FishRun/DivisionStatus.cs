namespace FishRun
{
    /// <summary>
    /// Outcome shown on the division (paragraph) result screen. Shelter is the starting value
    /// before the score change is known; maxUpgrade means the top division was reached.
    /// </summary>
    public enum DivisionStatus
    {
        Shelter,
        OnlyGaintScore,
        GainScore,
        UpgradeDivision,
        maxUpgrade,
    }
}
