/*
 * Room screen view. It shows the room id, shows the start button to the room master and a waiting
 * text to everyone else, and lists players in a grid content area. Player items are kept by user
 * id in _roomItemDic and recycled through unusedItems: ClearItems hides them for reuse, and
 * GetItem takes a hidden one before creating a new one.
 */
using AutoGen;
using Framework.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class RoomUI : UIBase
    {
        public const string RESOURCE_NAME = "RoomUI";
        private Text _roomIdTxt;
        private GameObject waiteOtherText;
        private Button _startBtn;
        private RectTransform playerListContent;

        private Dictionary<int, RoomItem> _roomItemDic = new Dictionary<int, RoomItem>();
        private List<RoomItem> unusedItems = new List<RoomItem>();

        public override void InitUI()
        {
            _roomIdTxt = GetCom<Text>("RoomId");
            _startBtn = GetCom<Button>("ButtonStartGame");
            playerListContent = GetCom<RectTransform>("Content");
            waiteOtherText = GetObj("WaiteOther");
        }

        public void SetRoomId(int id)
        {
            _roomIdTxt.text = "房间号: " + id.ToString();
        }

        public void SetIsMaster(bool isMaster)
        {
            _startBtn.gameObject.SetActive(isMaster);
            waiteOtherText.SetActive(!isMaster);
        }

        public void ClearItems()
        {
            foreach (var item in _roomItemDic.Values)
            {
                // The check keeps an item from entering the pool twice.
                if (!unusedItems.Contains(item))
                {
                    unusedItems.Add(item);
                    item.gameObject.SetActive(false);
                }
            }
            _roomItemDic.Clear();
        }

        public void AddPlayer(RoomPlayerData player, bool isSelf)
        {
            // A user id already listed only gets its data refreshed, which leaves the content size
            // unchanged.
            if (_roomItemDic.ContainsKey(player.UserId))
            {
                _roomItemDic[player.UserId].SetData(player, isSelf);
            }
            else
            {
                var item = GetItem();
                item.SetData(player, isSelf);
                _roomItemDic.Add(player.UserId, item);

                var vSizeDet = playerListContent.transform as RectTransform;
                var sizeDelta = vSizeDet.sizeDelta;
                var rt = item.transform as RectTransform;
                int rows;
                // Rows are the player count divided by five, rounded up, which assumes five items
                // per row: 5 players give 1 row and 6 give 2. The content height then becomes rows
                // times one item's height, so 2 rows of 100-unit items give 200.
                if(_roomItemDic.Count % 5 == 0)
                {
                    rows = (_roomItemDic.Count / 5);
                }
                else
                {
                    rows = (_roomItemDic.Count / 5 + 1);
                }
                sizeDelta.y = rows * rt.rect.height;
                vSizeDet.sizeDelta = sizeDelta;
            }
        }

        RoomItem GetItem()
        {
            if (unusedItems.Count > 0)
            {
                var item = unusedItems[unusedItems.Count - 1];
                unusedItems.RemoveAt(unusedItems.Count - 1);
                item.gameObject.SetActive(true);
                return item;
            }

            // Only newly created items are initialised and parented under the list content; pooled
            // items keep the parent they already have.
            var go = UIManager.Create<RoomItem>();
            go.InitUI();
            go.SetParent(playerListContent);
            return go;
        }
    }
}
