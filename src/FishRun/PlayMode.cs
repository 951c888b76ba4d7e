namespace FishRun
{
    /// <summary>
    /// How the client runs; GameApp's inspector value is copied to GameConsts.playMode at start.
    /// Two pairs of names stand for one mode each, because different files spell it differently:
    /// FreePractice is the PVE mode (both lead a player without a token to the tourist login), and
    /// Auto is AUTO_PLAY (HomeMediator starts a match by itself, PhysicsSystems picks the CC
    /// trigger detection).
    /// </summary>
    public enum PlayMode
    {
        PVP = 0,
        PVE = 1,
        FreePractice = PVE,
        AUTO_PLAY = 2,
        Auto = AUTO_PLAY,
    }
}
