namespace FishRun
{
    /// <summary>
    /// Game-level notification names. Each value is the literal its sender uses.
    /// </summary>
    public static class Game
    {
        public const string EnterGame = "Game.EnterGame";
    }

    /// <summary>
    /// Room and matching notification names, as RoomHandler sends them.
    /// </summary>
    public static class Room
    {
        public const string RefreshRoom = "Room.RefreshRoom";
        public const string JoinRoomSuccess = "Room.JoinRoomSuccess";
        public const string JoinRoomFailed = "Room.JoinRoomFailed";
        public const string ExitRoomSuccess = "Room.ExitRoomSuccess";
        /// <summary>Lower-case "f", exactly as RoomHandler sends it.</summary>
        public const string ExitRoomfailed = "Room.ExitRoomfailed";
        public const string MatchingMatching = "Room.MatchingMatching";
        public const string MatchingFailed = "Room.MatchingFailed";
    }

    /// <summary>
    /// Phone sign-up replies, as RigisterHandler sends them.
    /// </summary>
    public static class Phone
    {
        public const string RigisterSuccess = "Phone.RigisterSuccess";
        public const string RigisterFailed = "Phone.RigisterFailed";
    }

    /// <summary>
    /// SMS verification code replies, as RigisterHandler sends them.
    /// </summary>
    public static class Verification
    {
        public const string GetSuccess = "Verification.GetSuccess";
        public const string GetFailed = "Verification.GetFailed";
    }

    /// <summary>
    /// Token login replies, as LoginHandler sends them.
    /// </summary>
    public static class TokenLogin
    {
        public const string LoginSuccess = "TokenLogin.LoginSuccess";
        public const string LoginFailed = "TokenLogin.LoginFailed";
    }

    /// <summary>
    /// Skin change notification names (ChangeModelHandler, MainScene, HomeMediator).
    /// </summary>
    public static class NotificationType
    {
        public const string HomeUI_OnChangeModel = "HomeUI_OnChangeModel";
        public const string ChangeModel_Success = "ChangeModel_Success";
        public const string ChangeModel_Failed = "ChangeModel_Failed";
    }
}
