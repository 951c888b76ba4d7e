/*
 * Game-over screen mediator. Construction initializes the view, binds continue and plays the
 * game-end sound. A "Battle.OVerInfo" notification with a BattleEndInfoVO body fills in the rank
 * and score. Continue opens the ranking screen, then sends the sorted players as a BattleEndInfoVO
 * list in "Battle.EndRankInfo".
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace FishRun
{
	public class GameOverMediator : Mediator
	{
		public new const string NAME = "GameOverMediator";
		private GameOverUI _ui;

		public GameOverMediator(UIBase viewComponent):
			base(NAME, viewComponent)
		{
			_ui = (GameOverUI)viewComponent;
			_ui.InitUI();
			_ui.BindButtons(this, new[]{"ContinueBtn"}, "OnClick");
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_GameEnd);
        }

		public override IList<string> ListNotificationInterests()
		{
			return new List<string>(new[]
			{
				"Battle.OVerInfo",

			});
		}


		public override void HandleNotification(INotification notification)
		{
			if (notification.Name == "Battle.OVerInfo")
			{
				// The "as" cast gives null for any other body type, and info is read without a
				// check, so the body must be a BattleEndInfoVO.
				BattleEndInfoVO info = notification.Body as BattleEndInfoVO;
                // Unity's bool test skips the update once the view has been destroyed.
                if (_ui)
                {
                    _ui.SetRank(info.rank);
                    _ui.SetScore(info.score);
                }
			}
		}


		private void OnClickContinueBtn(PointerEventData data)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Show<GameEndRankUI, GameEndRankMediator>(UILayer.BASE_LAYER, true);
            BattleProxy proxy = AppFacade.RetrieveProxy<BattleProxy>();
            // Built from the proxy as it stands. This list does not set isLocal or modelId; the
            // ranking screen builds its own rows from BattleProxy.
            List<BattleEndInfoVO> list = proxy.SortPlayers.ConvertAll(
                r => new BattleEndInfoVO()
                {
                    rank = r.Rank,
                    score = r.Score,
                    name = r.PlayerName,
                    killCount = r.KillCount,
                    awardSocre = r.ParagraphAwardScore
                });
            SendNotification("Battle.EndRankInfo", list);
		}
	}
}
