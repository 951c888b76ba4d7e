/*
 * Controls the leaderboard screen. The constructor requests rank data from the server, and on
 * success it starts the reusable list with itself as listener and shows the user's own rank. The
 * list takes the row height and the total count (UserProxy.RankCount) from here and has
 * CreateReuseItems build the row objects. It then calls OnSetItem to fill a created row with a
 * rank entry. The rows are destroyed when the mediator is removed.
 */
using System.Collections.Generic;
using AutoGen;
using Battle;
using Framework.Network;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace FishRun
{
    public class RankMediator : PureMVC.Patterns.Mediator, ReuseItemList.IReuseItemListListener
    {
        public new const string NAME = "RankMediator";

        private List<RankItemUI> _itemList;
        RankUI _ui;

        /// <summary>
        /// Fetched from the facade on every access.
        /// </summary>
        private UserProxy _userProxy
        {
            get { return AppFacade.RetrieveProxy<UserProxy>(); }
        }
        public RankMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = (RankUI)viewComponent;
            _ui.InitUI();
            _ui.BindButtons(this, new string[] { "BackBtn", "BlackBG" }, "OnClick");
            _itemList = new List<RankItemUI>();
            CSGetRank p=new CSGetRank();
            // Rows appear only after the server answers with "Rank.GetSuccess".
            NetworkManager.Instance.SendMsgToServer(p);
        }
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
				{
					"Rank.GetSuccess",
					"Rank.GetFailed"
				};
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "Rank.GetSuccess")
            {
                UserProxy _proxy = AppFacade.RetrieveProxy<UserProxy>();
                CreateRankItem();
                SetLocalRank(_proxy.LocalRankData);
            }
            else if (notification.Name == "Rank.GetFailed")
            {
                UIManager.ShowTips("获取排行榜列表失败！");
            }
        }

        private void OnClickBackBtn(PointerEventData data)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Close<RankUI>();
        }

        private void OnClickBlackBG(PointerEventData q)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Close<RankUI>();
        }



        void CreateRankItem()
        {
            _ui.Reuse.StartInit(this);
        }

        void SetLocalRank(RankVo data)
        {
            _ui.SetSelfRank(data);
        }

        public float GetItemHeight()
        {
            // Every row is reported to the list as 140 high.
            return 140;
        }

        public int GetTotalCount()
        {
            return _userProxy.RankCount;
        }

        public List<RectTransform> CreateReuseItems(RectTransform contentTransform, int count)
        {
            List<RectTransform> list = new List<RectTransform>();
            // Total 50 and count 8 create 8 rows; total 3 and count 8 create 3.
            for (int i = 0; i < Mathf.Min(GetTotalCount(), count); i++)
            {
                RankItemUI _item = UIManager.Create<RankItemUI>();
                // A failed create is skipped, so fewer rows may come back.
                if (_item != null)
                {
                    _item.InitUI();
                    // Rows are parented under the scroll content so they scroll with it.
                    _item.transform.SetParent(_ui.ItemRoot, false);
                    _itemList.Add(_item);
                    RectTransform task = _item.transform as RectTransform;
                    list.Add(task);
                }
            }
            return list;
        }

        public void OnSetItem(int itemIndex, int listIndex)
        {
            // listIndex picks a created row from _itemList and itemIndex picks the rank entry it
            // shows.
            _itemList[listIndex].SetData(_userProxy.GetRankVo(itemIndex));
        }


        public override void OnRemove()
        {
            base.OnRemove();
            // Destroys the row objects this mediator created, then drops the list.
            for (int i = 0; i < _itemList.Count; i++)
            {
                Object.Destroy(_itemList[i].gameObject);
            }
            _itemList = null;
        }
    }
}
