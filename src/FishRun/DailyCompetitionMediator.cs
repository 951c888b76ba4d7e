/*
 * Controls the daily competition window and feeds its recycled ranking list. The constructor reads
 * config id 1 to fill the reward panel and cap the row count, default 20, then requests the
 * rankings from the server. A "DailyCompetition_GetRank_Success" notification copies the ranks
 * from UserProxy and starts ReuseItemList with this mediator as its listener. It also fills the
 * player's own row. Through the listener callbacks, the list asks how many rows exist, creates the
 * row views, and binds rank entries to them by index. OnRemove destroys the rows this mediator
 * created.
 */
using PureMVC.Patterns;
using Framework.Network;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AutoGen;
using System.Collections.Generic;
using Config;
using Framework.UI;
using UnityEngine;
namespace FishRun
{
	public class DailyCompetitionMediator : Mediator, ReuseItemList.IReuseItemListListener
	{
		public new const string NAME = "DailyCompetitionMediator";

		private DailyCompetitionUI _ui;
		private Config.DailyCompetitionConfig m_config;
		private List<RankData> m_RankList;
		private List<DailyCompetitionItemUI> m_ItemList;
		/// <summary>
		/// Used when config id 1 is missing; otherwise the config's ShowCount replaces it.
		/// </summary>
		private int m_MaxShowCount = 20;

		public DailyCompetitionMediator(UIBase viewComponent) : base(NAME, viewComponent)
		{
			this._ui = (DailyCompetitionUI)viewComponent;
			this._ui.InitUI();
			this._ui.BindButtons(this, new string[]
			{
				"CloseBtn",
				"RankBtn",
				"RewardBtn"
			}, "OnClick");

			if (m_config == null)
			{

				m_config = ConfigManager.Instance.GetDailyCompetitionConfigByID(1);

			}
			// Without a config, the reward panel keeps its prefab contents and the cap stays at
			// 20.
			if (m_config != null)
			{
				_ui.SetUIDataByConfig(m_config);
				m_MaxShowCount = m_config.ShowCount;
			}
			m_RankList = new List<RankData>();
			m_ItemList = new List<DailyCompetitionItemUI>();


			CSGetDailyRaceRank msg = new CSGetDailyRaceRank();
			NetworkManager.Instance.SendMsgToServer(msg);

		}

		private void OnClickCloseBtn(PointerEventData data)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1f);

			UIManager.Close<DailyCompetitionUI>();
		}

		private void OnClickRankBtn(PointerEventData data)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1f);

			_ui.OnClickRankBtn();
		}

		private void OnClickRewardBtn(PointerEventData data)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1f);

			_ui.OnClickRewardBtn();

		}


		public List<RectTransform> CreateReuseItems(RectTransform contentTransform, int count)
		{
			List<RectTransform> itemList = new List<RectTransform>();
			// Creates at most min(rows available, slots requested), e.g. min(min(20, 35), 8) = 8
			// views. A failed Create just yields fewer items.
			for (int i = 0; i < Mathf.Min(this.GetTotalCount(), count); i++)
			{

				DailyCompetitionItemUI itemUI = UIManager.Create<DailyCompetitionItemUI>();
				if (itemUI)
				{
					itemUI.InitUI();
					itemUI.transform.SetParent(_ui.ItemRoot, false);
					m_ItemList.Add(itemUI);
					RectTransform tr = itemUI.transform as RectTransform;
					itemList.Add(tr);
				}
			}
			return itemList;
		}

		public float GetItemHeight()
		{
			// Fixed row height in the list's units, the same for every row.
			return 130;
		}

		public int GetTotalCount()
		{
			// With a cap of 20 and 35 ranks received this is 20; with 5 ranks it is 5.
			return Mathf.Min(m_MaxShowCount,m_RankList.Count);
		}

		public void OnSetItem(int itemIndex, int listIndex)
		{
			// listIndex picks a created view in m_ItemList creation order; itemIndex picks the
			// rank entry shown in it.
			m_ItemList[listIndex].SetData(m_RankList[itemIndex]);
		}

		public override void HandleNotification(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name == "DailyCompetition_GetRank_Success")
			{
				UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
				// Clearing first makes a repeated success notification replace the list rather
				// than append to it.
				m_RankList.Clear();
				m_RankList.AddRange(userProxy.DailyConpetitionRankList);
				// The rank list must be filled before StartInit, because the list's callbacks read
				// GetTotalCount and m_RankList.
				CreateRankItems();
				SetSelfRankData(userProxy.SelfDailyConpetitionRank);
			}
			else if (notification.Name == "DailyCompetition_GetRank_Faifed")
			{
			}

		}

		private void CreateRankItems()
		{
			_ui.ReuseItemList.StartInit(this);
		}
		private void SetSelfRankData(RankData selfData)
		{
			_ui.SetSelfRankData(selfData);
		}

		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
			list.Add("DailyCompetition_GetRank_Success");
			list.Add("DailyCompetition_GetRank_Faifed");
			return list;
		}

		public override void OnRemove()
		{
			base.OnRemove();
			m_RankList.Clear();
			m_RankList = null;
			for (int i = 0; i < m_ItemList.Count; i++)
			{
				// Only rows created through CreateReuseItems are destroyed here; the self-rank row
				// belongs to the view.
				Object.Destroy(m_ItemList[i].gameObject);
			}
			m_ItemList.Clear();
			m_ItemList = null;

		}

	}

}
