namespace FishRun
{
    /// <summary>
    /// Where a match request came from, kept by RoomProxy: a quick match from home, or a match
    /// started inside a room (the player goes back to the room afterwards).
    /// </summary>
    public enum MatchType
    {
        None,
        Match,
        InRoom,
    }
}
