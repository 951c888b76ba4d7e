/*
 * Mediates the join-by-id dialog. The input listener parses the typed room id when editing ends,
 * and OKBtn sends a join request for it. On a join reply it either changes to the room scene or
 * closes the dialog and shows an alert.
 */
using AutoGen;
using Framework.Network;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine.EventSystems;

namespace FishRun
{
    public class SearchRoomMediator : Mediator
    {
        public new const string NAME = "SearchRoomMediator";
        private SearchRoomUI _ui;
        private int roomId;

        public SearchRoomMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as SearchRoomUI;
            _ui.InitUI();
            _ui.BindButtons(this, "OnClick", "BackBtn", "OKBtn");
            _ui.RigisterInputCall(s =>
            {
                // Text that is not a whole number stores -1, e.g. "abc" or an empty field, while
                // "123" stores 123.
                if (!int.TryParse(s, out roomId))
                {
                    roomId = -1;
                }
            });
        }

        public override System.Collections.Generic.IList<string> ListNotificationInterests()
        {
            return new System.Collections.Generic.List<string>() {
                Room.JoinRoomSuccess,
                Room.JoinRoomFailed
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == Room.JoinRoomSuccess)
            {
                Main.ChangeScene<RoomScene>();
            }
            else if(notification.Name == Room.JoinRoomFailed)
            {
                UIManager.Close<SearchRoomUI>();
                new AlertBox().Alert("加入房间失败");
            }
        }
        
        void OnClickBackBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Close<SearchRoomUI>();
        }

        void OnClickOKBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // Rejects zero, negative and unparsed ids; roomId is also 0 before anything is
            // entered.
            if (roomId <= 0)
            {
                UIManager.ShowTips("请输入房间ID");
                return;
            }

            var msg = new CSJoinRoom();
            msg.Id = roomId;
            NetworkManager.Instance.SendMsgToServer(msg);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Drops the listener added in the constructor and empties the field, so a later
            // mediator does not inherit the old text or handler.
            _ui.RemoveInputCall();
            roomId = -1;
        }
    }
}
