/*
 * Runs the lobby room list. It asks the server for rooms when it is built and on the refresh
 * button, and rebuilds LobbyUI from LobbyProxy whenever an update notification arrives. Clicking a
 * room sends a join request for that room's id, and a join success opens the room screen.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using AutoGen;
using PureMVC.Interfaces;
using UnityEngine.EventSystems;
using Framework.Network;

namespace FishRun
{
    public class LobbyMediator : Mediator
    {
        public new const string NAME = "LobbyMediator";

        private LobbyUI _ui;

        public LobbyMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as LobbyUI;
            _ui.InitUI();
            _ui.BindButtons(this, new string[] {"ButtonCreateRoom", "ButtonGetRoomList"}, "OnClick");
            // Fetches the list at once by reusing the refresh handler, which also plays its click
            // sound.
            OnClickButtonGetRoomList(null);
        }

        private void OnClickButtonCreateRoom(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            CSCreateRoom msg = new CSCreateRoom();
            NetworkManager.Instance.SendMsgToServer(msg);
        }

        private void OnClickButtonGetRoomList(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            CSGetRoomList msg = new CSGetRoomList();
            NetworkManager.Instance.SendMsgToServer(msg);
        }

        #region Notification

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                "Room.UpdateRoomList",
                "Room.JoinRoomSuccess"
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "Room.UpdateRoomList")
            {
                // By the time this notification arrives the list is expected to be in LobbyProxy,
                // which RefreshList reads.
                RefreshList();
            }
            else if (notification.Name == "Room.JoinRoomSuccess")
            {
                UIManager.Show<RoomUI, RoomMediator>(UILayer.BASE_LAYER);
            }
        }

        #endregion

        private void RefreshList()
        {
            LobbyProxy lobbyProxy = AppFacade.RetrieveProxy<LobbyProxy>() as LobbyProxy;

            List<RoomData> roomList = lobbyProxy.RoomList;

            // OnClickRoom is handed to every list item as the callback receiving that item's room
            // id.
            _ui.UpdateRoomList(roomList, OnClickRoom);
        }

        private void OnClickRoom(int roomID)
        {
            CSJoinRoom msg = new CSJoinRoom();
            msg.Id = roomID;
            NetworkManager.Instance.SendMsgToServer(msg);
        }

        public override void OnRemove()
        {
            // Returns every room item to LobbyUI's pool when the mediator is removed.
            _ui.ClearRoomList();
        }


    }
}
