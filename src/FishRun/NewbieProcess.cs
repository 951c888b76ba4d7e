namespace FishRun
{
    /// <summary>
    /// Progress through the tutorial. The order matters: NewBieController treats every value from
    /// start through free as being in the tutorial.
    /// </summary>
    public enum NewbieProcess
    {
        already,
        start,
        free,
        freeStep,
        end,
    }
}
