/*
 * Turns room and matchmaking replies into RoomProxy or LobbyProxy updates plus notifications.
 * Quick match tells a search still running apart from a found room. Create and join replace the
 * held room on success, room sync replaces it without checking the result, and the room list goes
 * to LobbyProxy. Cancel and exit only report the outcome.
 */
using AutoGen;
using Framework;
using Framework.Protocol;
using UnityEngine;

namespace FishRun
{
    public class RoomHandler : HandlerBase
    {
        public RoomHandler()
        {
        }
        
        protected override void RegisterMessages()
        {
            RegisterMessage((int) ServerMessage.S_QUICKMATCH, OnQuickMatch);
            RegisterMessage((int) ServerMessage.S_CANCELMATCH, OnCancelMatch);
            RegisterMessage((int) ServerMessage.S_CREATEROOM, OnCreateRoom);
            RegisterMessage((int) ServerMessage.S_JOINROOM, OnJoinRoom);
            RegisterMessage((int) ServerMessage.S_GETROOMLIST, OnGetRoomList);
            RegisterMessage((int) ServerMessage.S_SYNROOMINFO, OnSynRoomInfo);
            RegisterMessage((int) ServerMessage.S_EXITROOM, OnExitRoom);
        }

        protected void OnQuickMatch(IMessage obj)
        {
            Debug.Log("OnQuickMatch");
            var msgElement = obj as Framework.Message.MessageElement;

            var body = msgElement.GetMessageBody() as SCQuickMatch;
            if (body.Result == 0)
            {
                // A successful reply with no room, or with an empty player list, means the search
                // is still running.
                if (body.RoomData == null || body.RoomData.PlayerList == null || body.RoomData.PlayerList.Count == 0)
                {
                    //  正在匹配中
                    SendNotification("Room.MatchingMatching");
                }
                else
                {
                    RoomProxy proxy = AppFacade.RetrieveProxy<RoomProxy>();
                    // FilterMatchData compares the new room with the one already held before
                    // storing it, so the proxy can later remove the players the match brought in.
                    // The whole reply body then goes out with the success notification.
                    proxy.FilterMatchData(body.RoomData);
                    SendNotification("Room.MatchingSuccess", body);
                }
            }
            else
            {
                // Failure passes the body, so listeners can read its result.
                SendNotification("Room.MatchingFailed", body);
            }
        }

        void OnCancelMatch(IMessage obj)
        {
            Debug.Log("OnCancelMatch");
            var msgElement = obj as Framework.Message.MessageElement;

            var body = msgElement.GetMessageBody() as SCCancelMatch;
            if (body.Result == 0)
            {
                SendNotification("Room.CancelMatchingSuccess");
            }
            else
            {
                SendNotification("Room.CancelMatchingFailed");
            }
        }

        protected void OnCreateRoom(IMessage obj)
        {
            Debug.Log("OnCreateRoom");
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            SCCreateRoom body = msgElement.GetMessageBody() as SCCreateRoom;
            if (body.Result == 0)
            {
                RoomProxy roomVo = AppFacade.RetrieveProxy<RoomProxy>();
                // The server's room replaces whatever RoomProxy held. The notification comes after
                // the update, so listeners read the new room.
                roomVo.SetRoomData(body.RoomData);
                SendNotification("Room.CreateRoomSuccess");
            }
            else
            {
                SendNotification("Room.CreateRoomFailed");
            }
        }

        protected void OnJoinRoom(IMessage obj)
        {
            Debug.Log("OnJoinRoom");
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            SCJoinRoom body = msgElement.GetMessageBody() as SCJoinRoom;
            if (body.Result == 0)
            {
                RoomProxy roomVo = AppFacade.RetrieveProxy<RoomProxy>();
                // As with creation, the joined room replaces the held one before listeners are
                // told.
                roomVo.SetRoomData(body.RoomData);
                SendNotification("Room.JoinRoomSuccess");
            }
            else
            {
                SendNotification("Room.JoinRoomFailed");
            }
        }
        
        protected void OnSynRoomInfo(IMessage obj)
        {
            Debug.Log("OnSynRoomInfo");
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            SCSynRoomInfo body = msgElement.GetMessageBody() as SCSynRoomInfo;
            RoomProxy roomVo = AppFacade.RetrieveProxy<RoomProxy>();
            // Applied without checking Result, so every sync overwrites the held room and then
            // refreshes the view.
            roomVo.SetRoomData(body.RoomData);
            SendNotification("Room.RefreshRoom");
        }

        protected void OnGetRoomList(IMessage obj)
        {
            Debug.Log("refresh player list");
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            SCGetRoomList body = msgElement.GetMessageBody() as SCGetRoomList;
            LobbyProxy lobbyVo = AppFacade.RetrieveProxy<LobbyProxy>();
            // No Result check. The list is passed on as received, and LobbyProxy announces it.
            lobbyVo.UpdateRoomList(body.RoomList);
        }

        protected void OnExitRoom(IMessage obj)
        {
            Debug.Log("OnExitRoom");
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            SCExitRoom body = msgElement.GetMessageBody() as SCExitRoom;
            if (body.Result == 0)
            {
                SendNotification("Room.ExitRoomSuccess");
            }
            else
            {
                // Listeners receive the failure code with this notification.
                SendNotification("Room.ExitRoomfailed", body.Result);
            }
        }
    }
}
