namespace Obsolete
{
    /// <summary>
    /// The turning mode that UIManager.ChooseTurnType stores from an int. No line names a mode, so it
    /// has no members.
    /// </summary>
    public enum TurnType
    {
    }
}
