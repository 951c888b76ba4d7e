// Message id tables: request type -> id for sending, reply type -> id, and id -> type for decoding.
using System;
using System.Collections.Generic;
using AutoGen;
using Thrift.Protocol;

namespace Framework.Network
{
    /// <summary>
    /// One table for both directions of the link. Ids are unique across requests and replies, so an
    /// id alone names its Thrift type, and both the client and the stand-in server decode with it.
    /// The tables are filled once (RegisterMessage, or on first use) and only read afterwards, so
    /// the socket thread may read them.
    /// </summary>
    public static class ThriftMessageHelper
    {
        private static readonly object _lock = new object();
        private static volatile bool _registered;

        private static Dictionary<Type, int> _requestIds;
        private static Dictionary<Type, int> _replyIds;
        private static Dictionary<int, Type> _typesById;

        /// <summary>
        /// Builds the tables. Calling it again does nothing.
        /// </summary>
        public static void RegisterMessage()
        {
            if (_registered)
                return;
            lock (_lock)
            {
                if (_registered)
                    return;

                _requestIds = new Dictionary<Type, int>();
                _replyIds = new Dictionary<Type, int>();
                _typesById = new Dictionary<int, Type>();

                // Login and account.
                Pair<CSLogin, SCLogin>(1, ServerMessage.S_LOGIN);
                Pair<CSTokenLogin, SCTokenLogin>(3, ServerMessage.S_TOKENLOGIN);
                Pair<CSLogout, SCLogout>(5, ServerMessage.S_LOGOUT);
                Pair<CSTourist, SCTourist>(7, ServerMessage.S_TOURIST);
                Pair<CSVerificationCode, SCVerificationCode>(9, ServerMessage.S_PHONEVERIFICATION);
                Pair<CSPhoneRigister, SCPhoneRigister>(11, ServerMessage.S_PHONERIGISTER);
                Pair<CSPing, SCPing>(13, ServerMessage.S_PING);
                Pair<CSRename, SCRename>(15, ServerMessage.S_CLIENT_RENAME);
                Pair<CSGetRank, SCGetRank>(39, ServerMessage.S_GET_RANKLIST);
                Pair<CSCompleteNovice, SCCompleteNovice>(41, ServerMessage.S_COMPLETENOVICE);
                Pair<CSGetSignInList, SCGetSignInList>(43, ServerMessage.S_SIGNINLIST_BACK);
                Pair<CSModifyModel, SCModifyModel>(51, ServerMessage.S_MODIFYMODEL);
                Pair<CSGetDailyRaceRank, SCGetDailyRacedRank>(54, ServerMessage.S_DAILYRACE_RANK);

                // Rooms and matching.
                Pair<CSQuickMatch, SCQuickMatch>(25, ServerMessage.S_QUICKMATCH);
                Pair<CSCancelMatch, SCCancelMatch>(27, ServerMessage.S_CANCELMATCH);
                Pair<CSCreateRoom, SCCreateRoom>(29, ServerMessage.S_CREATEROOM);
                Pair<CSJoinRoom, SCJoinRoom>(31, ServerMessage.S_JOINROOM);
                Pair<CSGetRoomList, SCGetRoomList>(33, ServerMessage.S_GETROOMLIST);
                Reply<SCSynRoomInfo>(ServerMessage.S_SYNROOMINFO);
                Pair<CSExitRoom, SCExitRoom>(37, ServerMessage.S_EXITROOM);

                // Battle. The local Server takes CSStartBattle, CSResourceLoaded, CSFrame,
                // CSDataSync, CSBattleStatistic and CSEndBattle, but NetworkManager drops any type
                // without a request id before it asks the local Server, so they all have one.
                Pair<CSStartBattle, SCStartBattle>(17, ServerMessage.S_STARTBATTLE);
                Pair<CSResourceLoaded, SCResourceLoaded>(19, ServerMessage.S_RESOURCELOADED);
                Pair<CSFrame, SCFrame>(21, ServerMessage.S_FRAME);
                Pair<CSEndBattle, SCEndBattle>(23, ServerMessage.S_ENDBATTLE);
                Pair<CSReacquireRoomData, SCReacquireRoomData>(45, ServerMessage.S_REACQUIREROOMDATA);
                // ExitBattleCommand sends CSExitBattle; it has no reply.
                Request<CSExitBattle>(47);
                Pair<CSDataSync, SCDataSyncError>(49, ServerMessage.S_DATASYNCERROR);
                Request<CSBattleStatistic>(53);

                _registered = true;
            }
        }

        /// <summary>
        /// Request type -> id: every message the client may send. A type missing here is not sent.
        /// </summary>
        public static Dictionary<Type, int> Get_REQ_MSG_ID()
        {
            RegisterMessage();
            return _requestIds;
        }

        /// <summary>
        /// The id of a message of either direction, or -1 for a type without one.
        /// </summary>
        public static int GetMessageId(TBase msg)
        {
            RegisterMessage();
            int id;
            Type type = msg.GetType();
            if (_replyIds.TryGetValue(type, out id) || _requestIds.TryGetValue(type, out id))
                return id;
            return -1;
        }

        /// <summary>
        /// The Thrift type sent under an id, or null for an unknown id.
        /// </summary>
        public static Type GetMessageType(int msgId)
        {
            RegisterMessage();
            Type type;
            _typesById.TryGetValue(msgId, out type);
            return type;
        }

        /// <summary>
        /// A new, empty message of the type sent under an id, ready to be read into; null for an
        /// unknown id.
        /// </summary>
        public static TBase CreateMessage(int msgId)
        {
            Type type = GetMessageType(msgId);
            return type == null ? null : (TBase)Activator.CreateInstance(type);
        }

        private static void Pair<TRequest, TReply>(int requestId, ServerMessage replyId)
            where TRequest : TBase
            where TReply : TBase
        {
            Request<TRequest>(requestId);
            Reply<TReply>(replyId);
        }

        private static void Request<T>(int id) where T : TBase
        {
            // Add throws on a repeated type or id, so a slip in the table shows at start-up.
            _requestIds.Add(typeof(T), id);
            _typesById.Add(id, typeof(T));
        }

        private static void Reply<T>(ServerMessage id) where T : TBase
        {
            _replyIds.Add(typeof(T), (int)id);
            _typesById.Add((int)id, typeof(T));
        }
    }
}
