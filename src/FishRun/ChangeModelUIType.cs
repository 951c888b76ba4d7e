namespace FishRun
{
    /// <summary>
    /// State of a skin in the skin picker: the one in use, an owned one, or a locked one.
    /// </summary>
    public enum ChangeModelUIType
    {
        Use,
        Open,
        Lock,
    }
}
