/*
 * Runs the matching screen. The constructor sets up the MatchingUI, binds its cancel button and
 * starts the animated matching text. The cancel button is shown only when the player is not in a
 * room or is the room master. A cancel click sends a cancel request to the server, and the screen
 * is closed only when the matching cancel-success notification comes back. On the other
 * notifications, match success sets local mode from the battle type and match failure shows a tip.
 * Battle start passes the seed to the game controller and switches to the battle scene.
 */
using System.Collections.Generic;
using Config;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.EventSystems;
using AutoGen;
using Framework.Network;
using Framework.UI;
using PureMVC.Patterns;
using Framework;

namespace FishRun
{
	public class MatchingMediator : Mediator
	{
		public new const string NAME = "MatchingMediator";
		private MatchingUI _ui;

		public MatchingMediator(UIBase viewComponent) : base(NAME, viewComponent)
		{
			_ui = (MatchingUI)viewComponent;
			_ui.InitUI();
			// The "OnClick" prefix and the "CancelBtn" name match the OnClickCancelBtn handler
			// below.
			_ui.BindButtons(this, new string[] { "CancelBtn" }, "OnClick");
			RoomProxy proxy = AppFacade.RetrieveProxy<RoomProxy>();
			// A member of a room who is not its master gets no cancel button; outside a room,
			// anyone can cancel.
			_ui.SetCancelBtn(proxy.inRoom == false || proxy.isMaster());
			_ui.ShowMatchingText();//显示匹配动画
		}

		private void OnClickCancelBtn(PointerEventData data)
		{
              MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
              // The screen is not closed here; it waits for "Room.CancelMatchingSuccess" from the
              // server.
              CSCancelMatch msg = new CSCancelMatch();
			NetworkManager.Instance.SendMsgToServer(msg);
		}

		public override IList<string> ListNotificationInterests()
		{
			return new List<string>
			{
				"Room.CancelMatchingSuccess",
				"Room.CancelMatchingFailed",
				"Battle.StartBattleSuccess",
			   "Room.MatchingSuccess",
				"Room.MatchingFailed",
			};
		}

		public override void HandleNotification(INotification notification)
		{
			// "Room.MatchingFailed" is handled below and is listed in
			// ListNotificationInterests, so that branch is reached.
			if (notification.Name == "Room.MatchingSuccess") {
				Debug.Log(" Matching  battle succes");
				var data = notification.Body as SCQuickMatch;
				// Only a PvE battle type sets IsLocal to true; every other type sets it to false.
				GameConsts.IsLocal = data.BattleType == BattleType.Pve;
				AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.MatchSuccess, new Dictionary<string, object>());

			}

			else if (notification.Name == "Room.MatchingFailed") {
				var data = notification.Body as SCQuickMatch;
				// A non-empty NotReadyPlayers list picks the tip saying a teammate has not
				// returned to the room; otherwise a plain failure tip is shown.
				if (data.NotReadyPlayers != null && data.NotReadyPlayers.Count > 0) {

					UIManager.ShowTips($"匹配玩家失败, 有队友尚未返回房间");
				}
				else {
					UIManager.ShowTips($"匹配玩家失败");
				}
				AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.MatchFailed, new Dictionary<string, object>());

			}

			else if (notification.Name == "Battle.StartBattleSuccess") {
				// This body is an int, not an SCQuickMatch; it goes to InitSeek before the scene
				// change so the battle scene starts with it.
				var data = (int)notification.Body;
				SingletonMono<GameController>.Instance.InitSeek(data);
				Main.ChangeScene<BattleScene>();
				AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.StartBattle, new Dictionary<string, object>());

			}
			else if (notification.Name == "Room.CancelMatchingSuccess") {
				// A failed cancel does nothing below, so the matching screen stays open.
				UIManager.Close<MatchingUI>();
			}
			else if (notification.Name == "Room.CancelMatchingFailed") {
			}
		}


	}
}
