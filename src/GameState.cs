/// <summary>
/// Phase of a battle, held by the unique GameState component of the Status context.
/// InitStatusSystem starts the battle in Playing, CameraMoveSystem follows the player only in
/// Battle, so both names are the one running state; BattleMediator sets GameOver when the local
/// player is out.
/// </summary>
public enum GameState
{
    Playing = 1,
    Battle = Playing,
    GameOver = 2,
}
