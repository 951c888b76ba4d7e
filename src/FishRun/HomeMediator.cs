/*
 * Drives the home screen. The constructor fills HomeUI from UserProxy, and button presses become
 * sounds, server messages or other screens. Rename, room, matching and model notifications update
 * the view or change the scene. The static SaveLocalData and CheckLocalData share a card list
 * stored in PlayerPrefs: the first writes the current CardList, and the second compares against it
 * once, guarded by the static NeedCheck flag, to announce a card missing from the last save.
 * OnRegister also reports and clears a room match state left from the previous screen.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using AutoGen;
using PureMVC.Interfaces;
using UnityEngine.EventSystems;
using Framework.Utils;
using Framework.Network;
using Assets.Scripts.Utils;

namespace FishRun
{
    public class HomeMediator : Mediator
    {
        public new const string NAME = "HomeMediator";

        /// <summary>
        /// PlayerPrefs key under which SaveLocalData writes and CheckLocalData reads the
        /// '/'-separated card ids.
        /// </summary>
        private const string Key = "CardList";

        /// <summary>
        /// Static, so it outlives each mediator instance; CheckLocalData clears it after one pass,
        /// and later instances skip the check until something sets it back to true.
        /// </summary>
        public static bool NeedCheck = true;

        private HomeUI _ui;

        private string showName;

        private LoginType loginType;

        public HomeMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as HomeUI;
            _ui.InitUI();
            // The private handlers below are named "OnClick" followed by each of these button
            // names, so keep this list and the method names in step when adding or renaming a
            // button.
            _ui.BindButtons(this, new string[] { "ButtonMatch", "RankBtn", "CreateRoomBtn",
                "ChangeModelBtn","DailyCompetitionBtn","SettingBtn","MoreBtn","ChangeNameBtn"}, "OnClick");
            InitUIData();
        }

        private void InitUIData()
        {
            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            // SetPartial only reads the saved login type from PlayerPrefs; it changes nothing on
            // screen.
            loginType = _ui.SetPartial();
            _ui.UpdateRank(userProxy);
            var userName = userProxy.UserName;
            // showName is set only here, so a later rename does not change the empty-name checks
            // in the create-room and more buttons.
            showName = userProxy.UserName;

            if (string.IsNullOrEmpty(userName))
            {
                userName = StringUtil.GetRandomName();
            }

            _ui.SetPlayerName(showName);

            // In auto-play mode the match request goes out as soon as the home screen is built;
            // the handler ignores its event argument, so null is accepted.
            if(GameConsts.playMode == PlayMode.AUTO_PLAY)
            {
                OnClickButtonMatch(null);
            }
        }

        /// <summary>
        /// Shows a reward tip for the first card in UserProxy.CardList that is not in the saved
        /// list, then clears NeedCheck so the comparison happens once.
        /// </summary>
        private void CheckLocalData()
        {
            if (NeedCheck)
            {
                var userProxy = AppFacade.RetrieveProxy<UserProxy>();
                string listStr = PlayerPrefs.GetString(Key, string.Empty);
                if (!string.IsNullOrEmpty(listStr))
                {
                    // SaveLocalData ends every id with '/', so "3/7/" splits into "3", "7" and an
                    // empty piece; TryParse rejects the empty piece and any other non-number,
                    // which are dropped.
                    var ids = listStr.Split('/');
                    List<int> intList = new List<int>();
                    foreach (var str in ids)
                    {
                        int result = 0;
                        if (int.TryParse(str, out result))
                        {
                            intList.Add(result);
                        }
                    }
                    // Break only runs once a tip window was actually shown, so at most one new
                    // card is announced per check; if Show returns nothing, the loop tries the
                    // next new card.
                    foreach (var new_fish in userProxy.CardList)
                    {
                        if (!intList.Contains(new_fish))
                        {
                            RewardTipUI tip = UIManager.Show<RewardTipUI, RewardTipMediator>(UILayer.WINDOW_LAYER);
                            if (tip)
                            {
                                Config.FishConfig config = Singleton<ConfigManager>.Instance.GetFishConfigByID(new_fish);
                                tip.SetRewardTipData(config.Name, config.Icon);
                                break;
                            }
                        }
                    }
                }
                // Cleared even when nothing was saved yet, so an empty or missing entry also ends
                // the check.
                NeedCheck = false;
            }
        }

        /// <summary>
        /// Static, so it can run without a HomeMediator instance; it reads UserProxy from the
        /// facade directly.
        /// </summary>
        public static void SaveLocalData()
        {
            var userProxy = AppFacade.RetrieveProxy<UserProxy>();
            StringBuilder sb = new StringBuilder();
            // Each id is followed by '/', e.g. cards 3 and 7 give "3/7/", the format
            // CheckLocalData splits.
            foreach (var fishId in userProxy.CardList)
            {
                sb.Append(fishId.ToString());
                sb.Append('/');
            }
            PlayerPrefs.SetString(Key, sb.ToString());
        }

        public override void OnRegister()
        {
            base.OnRegister();

            var proxy = AppFacade.RetrieveProxy<RoomProxy>();
            // An InRoom state still set when the home screen registers is treated as the room
            // having been dissolved by its owner, and an alert says so.
            if (proxy.MatchT == MatchType.InRoom)
            {
                var alert = new AlertBox();
                alert.Alert("房主已经解散房间");
            }
            // Reset in every case so the alert is not repeated the next time this mediator
            // registers.
            proxy.MatchT = MatchType.None;
        }

        private void OnClickButtonMatch(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_MatchingStart);
            // Marks the coming battle as local before the PvE quick-match request is sent; the BI
            // action is logged with an empty parameter set.
            GameConsts.IsLocal = true;
            CSQuickMatch msg = new CSQuickMatch();
            msg.BattleType = BattleType.Pve;
            NetworkManager.Instance.SendMsgToServer(msg);
            AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.OnClickButtonMatch, new Dictionary<string, object>());
        }

        private void OnClickRankBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Show<RankUI, RankMediator>(UILayer.BASE_LAYER);
        }

        private void OnClickCreateRoomBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // Creating a room needs a non-empty player name; otherwise a tip asks the player to
            // check the name and no message is sent.
            if(string.IsNullOrEmpty(showName))
            {
                _ui.ShowTips("请确认名字是否符合规范");
                return;
            }
            CSCreateRoom msg = new CSCreateRoom();
            NetworkManager.Instance.SendMsgToServer(msg);
        }

        private void OnClickChangeModelBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Show<ChangeModelUI, ChangeModelMediator>(UILayer.BASE_LAYER);
        }

        private void OnClickDailyCompetitionBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Show<DailyCompetitionUI, DailyCompetitionMediator>(UILayer.WINDOW_LAYER);
        }

        private void OnClickSettingBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            GameSettingUI ui = UIManager.Show<GameSettingUI, GameSettingMediator>(UILayer.WINDOW_LAYER);
            if(ui)
            {
                ui.UpdateUIData();
            }
        }

        private void OnClickMoreBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // Same name check as room creation, guarding the room search screen.
            if(string.IsNullOrEmpty(showName))
            {
                _ui.ShowTips("请确认名字是否符合规范");
                return;
            }
            UIManager.Show<SearchRoomUI, SearchRoomMediator>(UILayer.BASE_LAYER);
        }

        private void OnClickChangeNameBtn(PointerEventData q)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Show<ChangeNameUI, ChangeNameMediator>(UILayer.WINDOW_LAYER);
        }

        #region Notification

        /// <summary>
        /// The names HandleNotification branches on; a name missing from this list never reaches
        /// it.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                "User.RenameFailed",
                "User.RenameSuccess",
                "Room.CreateRoomSuccess",
                "Room.MatchingFailed",
                "Room.MatchingMatching",
                "HomeUI_OnChangeModel",
                "ChangeModel_Success",
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // Each branch matches one name exactly; any other notification is ignored.
            if (notification.Name == "Room.CreateRoomSuccess")
            {
                Main.ChangeScene<RoomScene>();
            }
            else if (notification.Name == "User.RenameSuccess")
            {
                UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
                _ui.SetPlayerName(userProxy.UserName);
            }
            else if (notification.Name == "User.RenameFailed")
            {
                // On a rejected name the tip is shown and the label is reset to the name still
                // stored in UserProxy, undoing what the player typed.
                _ui.ShowTips("该名字不可用，请重新输入");
                UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
                _ui.SetPlayerName(userProxy.UserName);
            }
            else if (notification.Name == "Room.MatchingMatching")
            {
                UIManager.Show<MatchingUI, MatchingMediator>(UILayer.BASE_LAYER);
            }
            else if (notification.Name == "Room.MatchingFailed")
            {
                // The body is expected to be the server's SCQuickMatch reply; a non-empty
                // NotReadyPlayers list selects the message saying teammates have not returned to
                // the room.
                SCQuickMatch match = notification.Body as SCQuickMatch;
                if(match.NotReadyPlayers != null && match.NotReadyPlayers.Count > 0)
                {
                    UIManager.ShowTips(string.Format("匹配玩家失败, 有队友尚未返回房间"));
                }
                else
                {
                    UIManager.ShowTips(string.Format("匹配玩家失败"));
                }
            }
            else if (notification.Name == "HomeUI_OnChangeModel")
            {
                // Both the local model-change event and the server's success reply redraw the
                // current model from UserProxy.ModelId.
                UserProxy proxy = AppFacade.RetrieveProxy<UserProxy>();
                _ui.ShowCurModel(proxy.ModelId);
            }
            else if (notification.Name == "ChangeModel_Success")
            {
                UserProxy proxy = AppFacade.RetrieveProxy<UserProxy>();
                _ui.ShowCurModel(proxy.ModelId);
            }
        }
        public override void OnRemove()
        {
            base.OnRemove();
            Debug.Log(" home remove") ;
        }
        #endregion
    }
}
