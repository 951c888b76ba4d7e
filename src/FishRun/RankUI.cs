/*
 * Leaderboard view: it caches the scroll rect and reuse list on "RankRoot", exposes the scroll
 * content as parent for rows, and keeps a separate MyRankItemUI under "SelRankParent" for the
 * user's own rank.
 */
using Framework.Audio;
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
    public class RankUI : UIBase
    {
        public new const string RESOURCE_NAME = "RankUI";

        ScrollRect _scrollView;
        ReuseItemList itemList;
        GameObject _selfRankParent;

        RankItemUI _selfRank;
        public override void InitUI()
        {
            base.InitUI();
            _scrollView = GetCom<ScrollRect>("RankRoot");
            itemList = GetCom<ReuseItemList>("RankRoot");
            _selfRankParent = GetObj("SelRankParent");
            // The own-rank row is created only once, even if InitUI runs again.
            if (_selfRank == null)
            {
                _selfRank = UIManager.Create<MyRankItemUI>();
                if (_selfRank)
                {
                    _selfRank.InitUI();
                    _selfRank.transform.SetParent(_selfRankParent.transform, false);
                }
            }

        }

        /// <summary>
        /// RankMediator parents each created row under this scroll content.
        /// </summary>
        public Transform ItemRoot { get { return _scrollView.content; } }

        public ReuseItemList Reuse { get { return itemList; } }

        public void SetSelfRank(RankVo data)
        {

            if (_selfRank)
            {
                // Skipped when the own-rank row could not be created.
                _selfRank.SetData(data);
            }
        }

        public void ShowTopItems()
        {
            if (itemList)
            {
                itemList.ScrollToTop();
            }
        }
    }
}
