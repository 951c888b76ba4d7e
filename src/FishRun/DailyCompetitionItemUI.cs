/*
 * Renders one row of the daily competition ranking from a RankData. SetData first resets the rank
 * display, because rows can be filled again with different data. Ranks 1 to 3 show a medal sprite,
 * other positive ranks show the number, and non-positive ranks show "--". The current user's row
 * gets its own background and white text. Other rows alternate background colour by rank parity.
 */
using UnityEngine;
using AutoGen;
using UnityEngine.UI;
using Config;
namespace FishRun
{
    /// <summary>
    /// 每日竞赛排名item
    /// </summary>
    public class DailyCompetitionItemUI : UIBase
    {
        public const string RESOURCE_NAME = "DailyCompetitionItemUI";
        private Image m_PlayerIconImage;
        private Text m_PlayerNameText;
        private Text m_PlayerRankText;
        private Text m_PlayerScoreText;
        private Image m_RankImage;
        private Image ItemBg;

        //我的底色
        private readonly Color m_MyColor = new Color(59 / 255f, 76 / 255f, 129 / 255f);
        //基数底色
        private readonly Color m_CardinalColor = new Color(230 / 255f, 231 / 255f, 217 / 255f);
        //偶数底色
        private readonly Color m_EvenColor = new Color(218 / 255f, 215 / 255f, 199 / 255f);
        //名字和分数的颜色
        private readonly Color m_TextColor = new Color(128 / 255f, 119 / 255f, 110 / 255f);
        public override void InitUI()
        {
            base.InitUI();
            m_PlayerIconImage = GetCom<Image>("PlayerIconImage");
            m_PlayerNameText = GetCom<Text>("PlayerNameText");
            m_PlayerRankText = GetCom<Text>("PlayerRankText");
            m_PlayerScoreText = GetCom<Text>("PlayerScoreText");
            m_RankImage = GetCom<Image>("RankImage");
            ItemBg = GetCom<Image>("ItemBg");
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(RankData rankData,bool isHideBG = false)
        {
            // Reset to the text state first, so a row that earlier showed a top-three sprite goes
            // back to text for a lower rank.
            m_RankImage.gameObject.SetActive(false);
            m_PlayerRankText.gameObject.SetActive(true);
            m_PlayerNameText.text = rankData.Name;
            if (rankData.Rank > 0)
            {
                m_PlayerRankText.text = rankData.Rank.ToString();
                if (rankData.Rank <= 3)
                {
                    m_PlayerRankText.gameObject.SetActive(false);
                    m_RankImage.gameObject.SetActive(true);
                    // Rank 2, for example, loads "Textures/DailyCompetition/jingsai_paiming_2".
                    m_RankImage.sprite = ResourcesMgr.LoadSprite(GetImageStrByRank(rankData.Rank));
                }
            }
            else
            {
                m_PlayerRankText.text = "--";
            }
            m_PlayerScoreText.text = rankData.Score.ToString();

            FishConfig fishConfig = ConfigManager.Instance.GetFishConfigByID(rankData.ModelId);
            // When no fish config matches ModelId, the icon keeps whatever sprite it already had.
            if (fishConfig != null)
            {
                m_PlayerIconImage.sprite = ResourcesMgr.LoadSprite(fishConfig.Icon);
            }


            // The row is highlighted when its UserId equals the logged-in user's id in UserProxy.
            if (rankData.UserId == AppFacade.RetrieveProxy<UserProxy>().UserId)
            {
                ItemBg.color = m_MyColor;
                m_PlayerScoreText.color = m_PlayerNameText.color = Color.white;
            }
            else
            {
                m_PlayerScoreText.color = m_PlayerNameText.color = m_TextColor;
                // Parity comes from Rank, not row position: rank 4 and rank 0 both get the even
                // colour, and rank 5 gets the other one.
                ItemBg.color = (rankData.Rank % 2 == 0) ? m_EvenColor : m_CardinalColor;
            }

            // The self-rank row passes true here, so its background is hidden.
            ItemBg.gameObject.SetActive(!isHideBG);
        }
        string GetImageStrByRank(int rank)
        {
            return "Textures/DailyCompetition/jingsai_paiming_" + rank.ToString();
        }
    }
}
