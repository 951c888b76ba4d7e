// Ids of the messages the game server sends to the client (replies and pushes).
namespace Framework
{
    /// <summary>
    /// Handlers register by these ids, cast with (int). The battle ids 18 to 55 are also written as
    /// literals in BattleHandler, NewbieHandler, ChangeModelHandler and DailyCompetitionHandler, so
    /// they must keep their values. Request ids live in ThriftMessageHelper; each reply id is its
    /// request's id + 1, and no id is used twice. Client-side events (ClientMessage) use other
    /// numbers.
    /// </summary>
    public enum ServerMessage
    {
        S_LOGIN = 2,
        S_TOKENLOGIN = 4,
        S_LOGOUT = 6,
        S_TOURIST = 8,
        S_PHONEVERIFICATION = 10,
        S_PHONERIGISTER = 12,
        S_PING = 14,
        S_CLIENT_RENAME = 16,
        S_STARTBATTLE = 18,
        S_RESOURCELOADED = 20,
        S_FRAME = 22,
        S_ENDBATTLE = 24,
        S_QUICKMATCH = 26,
        S_CANCELMATCH = 28,
        S_CREATEROOM = 30,
        S_JOINROOM = 32,
        S_GETROOMLIST = 34,
        // Push without a request.
        S_SYNROOMINFO = 36,
        S_EXITROOM = 38,
        S_GET_RANKLIST = 40,
        S_COMPLETENOVICE = 42,
        S_SIGNINLIST_BACK = 44,
        S_REACQUIREROOMDATA = 46,
        S_DATASYNCERROR = 50,
        S_MODIFYMODEL = 52,
        S_DAILYRACE_RANK = 55,
    }
}
