/*
 * View for the daily competition window. InitUI caches the scroll list, the reward panel, the tab
 * objects and the countdown text, and creates one extra row for the player's own rank. Two tab
 * methods switch between the rank and reward panels and their selection markers. Update shows a
 * countdown to 22:00 local time, refreshed when the seconds value changes.
 */
using Config;
using Framework.Utils;
using FSDataCenter;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{

    /// <summary>
    /// 每日竞赛界面
    /// </summary>
    public class DailyCompetitionUI : UIBase
    {
        public const string RESOURCE_NAME = "DailyCompetitionUI";
        /// <summary>
        /// The same "ScrollView" object holds both this ReuseItemList and the ScrollRect whose
        /// content receives the row views.
        /// </summary>
        public ReuseItemList ReuseItemList
        {
            get
            {
                return m_ReuseItemList;
            }
        }
        public Transform ItemRoot
        {
            get
            {
                return m_ScrollRect.content;
            }
        }
        /// <summary>
        /// 下滑动列表
        /// </summary>
        private ReuseItemList m_ReuseItemList;
        private ScrollRect m_ScrollRect;
        /// <summary>
        /// 自己的排名item
        /// </summary>
        private GameObject m_SelfItemRoot;
        private DailyCompetitionItemUI m_SelfItemUI;
        /// <summary>
        /// 冠军奖励数量
        /// </summary>
        private Text m_WinningRankText;
        /// <summary>
        /// 冠军奖励鱼的图片
        /// </summary>

        private Image m_FishImage;
        /// <summary>
        /// 冠军奖励鱼的名字
        /// </summary>
        private Text m_FishNameText;
        /// <summary>
        /// 排名
        /// </summary>
        private GameObject m_RankRoot;
        /// <summary>
        /// 奖励
        /// </summary>
        private GameObject m_RewardRoot;
        /// <summary>
        /// 左边排行榜选中状态
        /// </summary>
        private GameObject m_RankSelect;
        /// <summary>
        /// 左边奖励选中状态
        /// </summary>
        private GameObject m_RewardSelect;
        /// <summary>
        /// 已拥有的UI
        /// </summary>
        private GameObject m_HasOwnObj;
        /// <summary>
        /// 剩余时间
        /// </summary>
        private Text m_LeftTimeText;
        public override void InitUI()
        {
            base.InitUI();
            m_ReuseItemList = GetCom<ReuseItemList>("ScrollView");
            m_ScrollRect = GetCom<ScrollRect>("ScrollView");
            m_SelfItemRoot = GetObj("SelfRankRoot");
            m_WinningRankText = GetCom<Text>("WinningRankText");
            m_FishImage = GetCom<Image>("FishImage");
            m_FishNameText = GetCom<Text>("FishNameText");
            m_RankRoot = GetObj("RankRoot");
            m_RewardRoot = GetObj("RewardRoot");
            m_RankSelect = GetObj("RankSelectImage");
            m_RewardSelect = GetObj("RewardSelectImage");
            m_HasOwnObj = GetObj("HasOwnImage");
            m_LeftTimeText = GetCom<Text>("LeftTimeText");
            CreateSelfItemUI();
        }

        /// <summary>
        /// 创建自己的item信元
        /// </summary>
        private void CreateSelfItemUI()
        {
            // The null guard keeps a repeated InitUI from creating a second self row.
            if (m_SelfItemUI == null)
            {
                m_SelfItemUI = UIManager.Create<DailyCompetitionItemUI>();
                if (m_SelfItemUI)
                {
                    m_SelfItemUI.InitUI();
                    m_SelfItemUI.SetParent(m_SelfItemRoot.transform);
                }
            }
        }

        /// <summary>
        /// 设置自己的排名名次
        /// </summary>
        /// <param name="rankData"></param>
        public void SetSelfRankData(AutoGen.RankData rankData)
        {
            // Passes true so the self row is drawn without its background.
            if (m_SelfItemUI != null)
            {
                m_SelfItemUI.SetData(rankData, true);
            }
        }

        /// <summary>
        /// 通过配置数据设置数据
        /// </summary>
        /// <param name="config"></param>
        public void SetUIDataByConfig(DailyCompetitionConfig config)
        {
            m_WinningRankText.text = config.WinningRank;
            Sprite tempSprite = ResourcesMgr.LoadSprite(config.FishImage);
            // The fish sprite is only replaced, and resized to its native size, when loading
            // succeeds; otherwise the prefab image stays.
            if (tempSprite)
            {
                m_FishImage.sprite = tempSprite;
                m_FishImage.SetNativeSize();
            }
            // A name "X" is shown as "X x1".
            m_FishNameText.text = string.Format("{0} x1", config.FishName);
        }
        private void ShowRankRoot(bool isShow)
        {
            // activeInHierarchy is also false when a parent is inactive, so SetActive is called
            // whenever the object is not visible in the scene and isShow is true.
            if (m_RankRoot != null && m_RankRoot.activeInHierarchy != isShow)
            {
                m_RankRoot.SetActive(isShow);
            }
        }
        private void ShowRewardRoot(bool isShow)
        {
            if (m_RewardRoot != null && m_RewardRoot.activeInHierarchy != isShow)
            {
                m_RewardRoot.SetActive(isShow);
            }
        }
        private void ShowRankSelect(bool isShow)
        {
            if (m_RankSelect != null && m_RankSelect.activeInHierarchy != isShow)
            {
                m_RankSelect.SetActive(isShow);
            }
        }
        private void ShowRewardSelect(bool isShow)
        {
            if (m_RewardSelect != null && m_RewardSelect.activeInHierarchy != isShow)
            {
                m_RewardSelect.SetActive(isShow);
            }
        }
        /// <summary>
        /// 点击排行榜
        /// </summary>
        public void OnClickRankBtn()
        {
            // The rank tab shows its marker and panel and hides the reward ones; OnClickRewardBtn
            // does the mirror image.
            ShowRankSelect(true);
            ShowRewardSelect(false);

            ShowRewardRoot(false);
            ShowRankRoot(true);
        }

        /// <summary>
        /// 点击奖励按钮
        /// </summary>
        public void OnClickRewardBtn()
        {
            ShowRewardSelect(true);
            ShowRankSelect(false);

            ShowRankRoot(false);
            ShowRewardRoot(true);
        }
        int lastTemp = 0;
        private void Update()
        {

            // The clock is only read on every tenth frame.
            if (Time.frameCount % 10 == 0)
            {
                System.DateTime date = System.DateTime.Now;

                int hour = 0;
                int minute = 0;
                int second = 0;
                //倒计时
                if (date.Hour < 22)
                {
                    // The "- 1" on hours and minutes borrows for the seconds part. At 20:15:30
                    // this gives 22-20-1 = 1, 60-15-1 = 44 and 60-30 = 30, shown as "01:44:30".
                    hour = 22 - date.Hour - 1;
                }
                else
                {
                    // From 22:00 onward the target is the next day's 22:00. At 23:10:20 this gives
                    // 24-23+22-1 = 22, 49 and 40, shown as "22:49:40".
                    hour = 24 - date.Hour + 22 - 1;
                }
                minute = 60 - date.Minute - 1;
                second = 60 - date.Second;
                // The label is rewritten only when the seconds value differs from the last one
                // written.
                if (lastTemp != second)
                {
                    lastTemp = second;
                    m_LeftTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
                }
            }
        }
    }

}
