/*
 * View for the daily sign-in window, exposing the slot parent and the cumulative days label.
 * ShowSignInReward writes the day count into the label. It then looks up that day's config and its
 * item, and opens a RewardTipUI with the item's name and full image. If either lookup fails, only
 * the label changes.
 */
using UnityEngine;
using UnityEngine.UI;
using FSDataCenter;
using Config;
using Framework.UI;
using Framework.Utils;
using Framework.Audio;
namespace FishRun
{
    /// <summary>
    /// 每日签到界面
    /// </summary>
    public class DailySignInUI : UIBase
    {
        public const string RESOURCE_NAME = "DailySignInUI";
        public GameObject RewardItemsRoot
        {
            get
            {
                return m_RewardItemsRoot;
            }
        }

        /// <summary>
        /// 奖励item的父级对象
        /// </summary>
        private GameObject m_RewardItemsRoot;
        /// <summary>
        /// 累计签到天数
        /// </summary>
        private Text m_SignInDaysText;
        public override void InitUI()
        {
            base.InitUI();
            m_RewardItemsRoot = GetObj("RewardItemsRoot");
            m_SignInDaysText = GetCom<Text>("SignInDaysText");

        }

        /// <summary>
        /// 显示签到奖励
        /// </summary>
        public void ShowSignInReward(int day)
        {
            // The day count is written first, so it updates even when no reward tip follows.
            m_SignInDaysText.text = string.Format("累计签到{0}天", day.ToString());

            string tempStr = string.Empty;
            string tempIcon = string.Empty;
            DailySignInConfig config = ConfigManager.Instance.GetDailySignInConfigByID(day);
            if (config != null)
            {
                ItemBaseConfig item = ConfigManager.Instance.GetItemBaseConfigByID(config.ItemId);
                if (item != null)
                {
                    tempStr = string.Format("签到奖励{0}", item.ItemName);
                    tempIcon = item.ImageName;

                    RewardTipUI tip = UIManager.Show<RewardTipUI, RewardTipMediator>(UILayer.WINDOW_LAYER);
                    // The tip is only filled when the show call returned a view.
                    if (tip)
                    {
                        tip.SetRewardTipData(tempStr, tempIcon);
                    }
                }
            }
        }
    }
}
