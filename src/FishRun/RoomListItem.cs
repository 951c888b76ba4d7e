/*
 * Entry for one room in a list: SetData stores the room and a callback, and a JoinBtn click passes
 * that room's id to the callback.
 */
using AutoGen;
using System;
using UnityEngine.UI;

namespace FishRun
{

    public class RoomListItem : UIBase
    {
        public const string RESOURCE_NAME = "RoomListItem";

        private Text roomIDText;

        // 申请加入
        private Button JoinBtn;

        private RoomData roomData;

        public RoomData data
        {
            get { return roomData; }
        }

        private Action<int> callback;

        public override void InitUI()
        {
            roomIDText = GetCom<Text>("RoomID");
            JoinBtn = GetCom<Button>("JoinBtn");

            if (JoinBtn)
            {
                JoinBtn.onClick.AddListener(OnClickJoinBtn);
            }
        }

        public void SetData(RoomData data, Action<int> callback)
        {
            roomData = data;
            this.callback = callback;
            roomIDText.text = roomData.RoomId.ToString();
        }

        public void OnClickJoinBtn()
        {
            // Clicks before SetData do nothing, since callback and roomData are still null then.
            if (callback != null && roomData != null)
            {
                callback(roomData.RoomId);
            }
        }
    }

}
