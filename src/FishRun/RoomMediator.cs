/*
 * Mediates the room screen. It rebuilds the player list from RoomProxy on creation and on every
 * RefreshRoom notification. The start button sends a PvP quick-match request and the exit button
 * sends an exit request, and the server's replies come back as notifications. A successful exit
 * clears the proxy's match type and data before changing to the main scene; an in-progress match
 * opens the matching view; a failed match shows one of two tips.
 */
using FishRun;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.EventSystems;
using AutoGen;
using Framework.Network;

namespace FishRun
{
    public class RoomMediator : Mediator
    {
        public new const string NAME = "RoomMediator";
        private RoomUI _ui;

        public RoomMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as RoomUI;
            _ui.InitUI();
            _ui.BindButtons(this, "OnClick", "ButtonStartGame", "ExitBtn");
            // Draws the current room at once instead of waiting for a RefreshRoom notification.
            RefreshRoom();
        }

        void OnClickButtonStartGame(PointerEventData e)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);

            var msg = new CSQuickMatch();
            msg.BattleType = BattleType.Pvp;
            NetworkManager.Instance.SendMsgToServer(msg);
        }

        void OnClickExitBtn(PointerEventData e)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            NetworkManager.Instance.SendMsgToServer(new CSExitRoom());
        }

        public override System.Collections.Generic.IList<string> ListNotificationInterests()
        {
            return new System.Collections.Generic.List<string>() {
                Room.RefreshRoom,
                Room.ExitRoomSuccess,
                Room.ExitRoomfailed,
                Room.MatchingFailed,
                Room.MatchingMatching
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == Room.RefreshRoom)
            {
                RefreshRoom();
            }
            else if (notification.Name == Room.ExitRoomSuccess)
            {
                var proxy = AppFacade.RetrieveProxy<RoomProxy>();
                proxy.MatchT = FishRun.MatchType.None;
                proxy.Clear();
                Main.ChangeScene<MainScene>();
            }
            else if (notification.Name == Room.ExitRoomfailed)
            {
                // The body is cast straight to int, so this notification must carry the error code
                // as a boxed int.
                int errorcode = (int)notification.Body;
                Debug.LogError($"退出房间失败, ErrorCode = {errorcode}");
            }
            else if (notification.Name == Room.MatchingMatching)
            {
                UIManager.Show<MatchingUI, MatchingMediator>(UILayer.BASE_LAYER, true);
            }
            else if (notification.Name == Room.MatchingFailed)
            {
                var body = notification.Body as SCQuickMatch;
                // If any player is listed as not ready, the teammate-not-back tip is shown; a null
                // or empty list gives the plain failure tip.
                if (body.NotReadyPlayers != null && body.NotReadyPlayers.Count > 0)
                {
                    UIManager.ShowTips($"匹配玩家失败, 有队友尚未返回房间");
                }
                else
                {
                    UIManager.ShowTips($"匹配玩家失败");
                }
            }
        }

        void RefreshRoom()
        {
            var proxy = AppFacade.RetrieveProxy<RoomProxy>();
            _ui.SetRoomId(proxy.RoomId);
            _ui.SetIsMaster(proxy.isMaster());
            // selfId is null when there is no local player, and then no entry is drawn as self.
            var selfId = proxy.GetLocalPlayer()?.UserId;
            // All items go back to the pool before re-adding, so players who left disappear and
            // the ones still there get reused items.
            _ui.ClearItems();
            foreach (var player in proxy.GetPlayerList())
            {
                _ui.AddPlayer(player, player.UserId == selfId);
            }
        }

        public override void OnRemove()
        {
            _ui.ClearItems();
        }
    }
}
