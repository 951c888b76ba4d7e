/// <summary>
/// Season shown in the battle HUD: the dry season (旱季) or the rainy season (雨季).
/// </summary>
public enum GameSeason
{
    Dry,
    Rainy,
}
