/*
 * Reward popup view: InitUI looks up the title, icon and name widgets, and SetRewardTipData then
 * writes the name with a "got" label and loads the icon sprite, so InitUI must run first.
 */
using UnityEngine.UI;

namespace FishRun
{
    public class RewardTipUI : UIBase
    {
        public const string RESOURCE_NAME = "RewardTipUI";

        private Text m_TitleText;  // 标题
        private Image m_FishImage; // 物品icon
        private Text m_NameText;   // 物品名称

        public override void InitUI()
        {
            base.InitUI();
            m_TitleText = GetCom<Text>("TitleText");
            m_FishImage = GetCom<Image>("FishImage");
            m_NameText = GetCom<Text>("NameText");
        }

        public void SetRewardTipData(string name, string image)
        {
            m_NameText.text = string.Format("获得了：{0}", name);

            m_FishImage.sprite = ResourcesMgr.LoadSprite(image);
            // Resizes the image to the loaded sprite's pixel size, so icons of different sizes are
            // not stretched.
            m_FishImage.SetNativeSize();
        }
    }
}
