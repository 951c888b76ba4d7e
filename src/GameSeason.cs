/// <summary>
/// Season shown in the battle HUD: BattleUI.SetGameSeason writes 旱季 for Dry and 雨季 for any other
/// value. No line names another season, so Dry is the only member.
/// </summary>
public enum GameSeason
{
    Dry,
}
