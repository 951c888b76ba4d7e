/*
 * Builds the final ranking screen. On construction it sorts scores in BattleProxy, converts each
 * sorted player into a BattleEndInfoVO, creates one GameEndRankItem per rank under the scroll
 * content, and shifts the content toward the local player's row. Rows are keyed by rank, so an
 * update with a known rank refreshes that row instead of adding one. Continue either returns a
 * newbie to the main scene or opens the local paragraph screen. OnRemove destroys the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using PureMVC.Patterns;
namespace FishRun
{
	public class GameEndRankMediator : Mediator
	{
		public new const string NAME = "GameEndRankMediator";
		private GameEndRankUI _ui;
		/// <summary>
		/// Rows keyed by rank. If two entries share a rank, the second overwrites the first row's
		/// data.
		/// </summary>
		private Dictionary<int, GameEndRankItem> dic;

		public GameEndRankMediator(UIBase viewComponent):
			base(NAME, viewComponent)
		{
			_ui = (GameEndRankUI)viewComponent;
            _ui.InitUI();
			_ui.BindButtons(this, new[]{"ContinueBtn"}, "OnClick");
			dic = new Dictionary<int, GameEndRankItem>();
			// Must follow _ui.InitUI, because ItemRoot reads the scroll rect found there.
			InitUI();
		}

		private void InitUI()
		{
			var proxy = AppFacade.RetrieveProxy<BattleProxy>();
            // The proxy is sorted before SortPlayers is read, so rows are created in the sorted
            // order.
            proxy.SortScore();
            List<BattleEndInfoVO> list = proxy.SortPlayers.ConvertAll (
				r => new BattleEndInfoVO() 
				{ 
					rank = r.Rank, 
					score = r.Score, 
					name = r.PlayerName, 
					killCount = r.KillCount,
                    awardSocre = r.ParagraphAwardScore,
					isLocal = r.IsLocal,
					modelId = r.PlayerConfigId
			    });
            InitRankList(list);

            // With no local entry, the scroll position is left unchanged.
            BattleEndInfoVO selfInfo = list.Find(info => info.isLocal);
            if (selfInfo != null)
            {
                ShowSelfItem(selfInfo.rank);
            }
		}

		private void ShowSelfItem(int rank)
		{
			Vector2 pos = _ui.ItemRoot.anchoredPosition;
			// Rows are taken as 160 units apart. Rank 1 gives y 0 and rank 4 gives y 480, i.e.
			// three rows.
			pos.y = 160 * (rank - 1);
			_ui.ItemRoot.anchoredPosition = pos;
		}

		private void InitRankList(List<BattleEndInfoVO> vo)
		{
			for (int i = 0; i < vo.Count; i++)
			{
				UpdateRankItem(vo[i]);
			}
		}

		public void UpdateRankItem(BattleEndInfoVO vo)
		{
			if (!dic.ContainsKey(vo.rank))
			{
				GameEndRankItem Item = UIManager.Create<GameEndRankItem>();
				// Unity's bool test is false for a null or destroyed object. In that case no row
				// is stored and the rank stays free for a later call.
				if (Item)
				{
					Item.InitUI();
					// Passing false keeps the item's local layout under the new parent instead of
					// preserving its world position.
					Item.transform.SetParent(_ui.ItemRoot, false);
					Item.SetData(vo);
					dic.Add(vo.rank, Item);
				}
			}
			else
			{
				dic[vo.rank].SetData(vo);
			}
		}

		private void ClearItem()
		{
			foreach (var item in dic.Values)
			{
				GameObject.Destroy(item.gameObject);
			}
			// dic becomes null here, so UpdateRankItem after removal throws.
			dic = null;
		}

		public override void OnRemove()
		{
			ClearItem();
		}

		private void OnClickContinueBtn(PointerEventData data)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // In the newbie flow the game goes straight to the main scene and reinitializes the
            // newbie task with false. Otherwise the paragraph screen opens and animates if it was
            // created.
            if (Singleton<NewBieController>.Instance.IsInNewbieProcess())
            {
                Main.ChangeScene<MainScene>();
                Singleton<NewBieController>.Instance.InitNewBieTask(false);
            }
            else
            {
                LocalParagraphUI ui = UIManager.Show<LocalParagraphUI, LocalParagraphMediator>(UILayer.BASE_LAYER, true);
                if (ui)
                {
                    ui.ShowUIAnimation();
                }
            }

		}
	}
}
