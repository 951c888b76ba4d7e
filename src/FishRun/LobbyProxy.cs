/*
 * Keeps the latest room list from the server. UpdateRoomList stores the given list object itself
 * and announces it with "Room.UpdateRoomList".
 */
using System.Diagnostics;

namespace FishRun
{
    using System;
    using AutoGen;
    using PureMVC.Patterns;
    using System.Collections.Generic;
    using UnityEngine;

    public class LobbyProxy : Proxy
    {
        /// <summary>
        /// `new` hides the base proxy's NAME, so this constant is the one passed to the base
        /// constructor.
        /// </summary>
        public new const string NAME = "LobbyProxy";

        public LobbyProxy() : base(NAME) { }

        private List<RoomData> _roomList;
        public List<RoomData> RoomList { get { return _roomList; } }

        public void UpdateRoomList(List<RoomData> roomList)
        {
            Debug.Log("room list count  " + roomList.Count);
            _roomList = roomList;
            SendNotification("Room.UpdateRoomList");
        }
    }
}
