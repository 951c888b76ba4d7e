/*
 * Renders one day slot of the daily sign-in reward strip. SetData shows the reward count and the
 * mini icon of the item that a day's config names. SetHasOwn greys the icon, shows the owned
 * marker and switches the day text between black (owned) and blue. SetCurDay toggles the
 * current-day highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework.UI;
using Config;
using Framework.Utils;
namespace FishRun
{
    public class DailySignInItem : UIBase
    {
        /// <summary>
        /// 鱼的图片
        /// </summary>
        private Image m_IconImage;
        /// <summary>
        /// 个数
        /// </summary>
        private Text m_CountText;
        /// <summary>
        /// 已拥有
        /// </summary>
        private GameObject m_HasOwnText;
        /// <summary>
        /// 第几天
        /// </summary>
        private Text m_DayText;
        /// <summary>
        /// 当前天数标记的背景图片
        /// </summary>
        private GameObject m_BlueImage;
        public override void InitUI()
        {
            base.InitUI();
            m_IconImage = GetCom<Image>("IconImage");
            m_CountText = GetCom<Text>("CountText");
            m_HasOwnText = GetObj("HasOwnText");
            m_DayText = GetCom<Text>("DayText");
            m_BlueImage = GetObj("BlueImage");
        }

        /// <summary>
        /// The icon comes from the item config's ImageName_mini and is resized to the sprite's
        /// native size.
        /// </summary>
        public void SetData(DailySignInConfig config)
        {
            m_CountText.text = config.ItemCount.ToString();
            ItemBaseConfig item = ConfigManager.Instance.GetItemBaseConfigByID(config.ItemId);
            m_IconImage.sprite = ResourcesMgr.LoadSprite( item.ImageName_mini);
            m_IconImage.SetNativeSize();
        }

        /// <summary>
        /// 设置已拥有
        /// </summary>
        public void SetHasOwn(bool isOwn)
        {
            UIUtil.SetGray(m_IconImage, isOwn);
            // The marker and day text are only touched when they were found, so a slot prefab
            // without them still works.
            if (m_HasOwnText)
            {
                m_HasOwnText.SetActive(isOwn);
            }
            if (m_DayText)
            {
                m_DayText.color = isOwn ? new Color(0, 0, 0) : new Color(0, 0, 1);
            }

        }
        /// <summary>
        /// 是否是当天
        /// </summary>
        /// <param name="isCur"></param>
        public void SetCurDay(bool isCur)
        {
            // Used by the mediator to clear every slot and then highlight at most one.
            if (m_BlueImage)
            {
                m_BlueImage.SetActive(isCur);
            }
        }
    }
}
