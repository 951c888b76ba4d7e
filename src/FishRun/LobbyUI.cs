/*
 * Shows the lobby's room list with pooled item widgets. roomDict holds the items on display keyed
 * by room id, and unuseRoomList holds hidden items kept for reuse. Each update returns all shown
 * items to the pool, then takes one per room, reusing a hidden item before creating a new one, and
 * sizes the scroll content to fit.
 */
using AutoGen;
using Entitas;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class LobbyUI : UIBase
    {
        public new const string RESOURCE_NAME = "LobbyUI";

        private GameObject roomListContent;

        private Dictionary<int, RoomListItem> roomDict = new Dictionary<int, RoomListItem>();

        private List<RoomListItem> unuseRoomList = new List<RoomListItem>();


        public LobbyUI() : base()
        {
        }

        public override void InitUI()
        {
            base.InitUI();
            roomListContent = GetObj("Content");
        }

        public void ClearRoomList()
        {
            foreach (RoomListItem item in roomDict.Values)
            {
                // Items are hidden and pooled inside the loop; the dictionary is cleared only
                // afterwards because it cannot change while its values are being enumerated.
                RecyleRoomItem(item);
            }

            roomDict.Clear();
        }

        public void UpdateRoomList(List<RoomData> rooms, Action<int> action)
        {
            // A full rebuild each time, so items for rooms no longer listed go back to the pool; a
            // null list leaves the display empty.
            ClearRoomList();

            if (rooms != null)
            {
                foreach (var room in rooms)
                {
                    AddRoom(room, action);
                }
            }
        }

        public void AddRoom(RoomData room, Action<int> action)
        {
            RoomListItem item = GetRoomItem();
            item.SetData(room, action);
            // Dictionary.Add throws on a repeated key, so room ids must be unique within one
            // update.
            roomDict.Add(room.RoomId, item);
            var root = roomListContent.transform as RectTransform;
            var contentSize = root.sizeDelta;
            var rtrans = item.transform as RectTransform;
            // Content height is the shown count times one item's height, e.g. four rooms of height
            // 120 give 480.
            contentSize.y = roomDict.Count * rtrans.rect.height;
            root.sizeDelta = contentSize;
        }

        private RoomListItem GetRoomItem()
        {
            // Reuses the most recently pooled item, reactivating it before returning it.
            if (unuseRoomList.Count > 0)
            {
                var result = unuseRoomList[unuseRoomList.Count - 1];
                unuseRoomList.RemoveAt(unuseRoomList.Count - 1);
                result.gameObject.SetActive(true);
                return result;
            }

            // New items are initialised and parented under the list content once; pooled items
            // keep that parent.
            var item = UIManager.Create<RoomListItem>();
            item.InitUI();
            item.SetParent(roomListContent.transform);

            return item;
        }

        private void RecyleRoomItem(RoomListItem item)
        {
            // The Contains check keeps one item from being pooled twice and then handed out twice.
            if (!unuseRoomList.Contains(item))
            {
                unuseRoomList.Add(item);
            }
            item.gameObject.SetActive(false);
        }

    }
}
