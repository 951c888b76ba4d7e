/// <summary>
/// Component index table for the Status context. Each constant is a slot index, and componentNames
/// and componentTypes must list their entries in that same order; for example, index 2 names
/// GameTime and maps to GameTimeComponent. TotalComponents equals the entry count, 5.
/// </summary>
public static class StatusComponentsLookup {

    public const int BattleTimeInSecond = 0;
    public const int GameState = 1;
    public const int GameTime = 2;
    public const int GameTimeIndex = 3;
    public const int GameTimeUniqueRound = 4;

    public const int TotalComponents = 5;

    public static readonly string[] componentNames = {
        "BattleTimeInSecond",
        "GameState",
        "GameTime",
        "GameTimeIndex",
        "GameTimeUniqueRound"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(FishRun.BattleTimeInSecondComponent),
        typeof(FishRun.GameStateComponent),
        typeof(FishRun.GameTimeComponent),
        typeof(FishRun.GameTimeIndexComponent),
        typeof(FishRun.GameTimeUniqueRoundComponent)
    };
}
