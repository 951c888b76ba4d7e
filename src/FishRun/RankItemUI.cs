/*
 * One leaderboard row. SetData loads a star icon for ranks 1–10 and a division icon from the fish
 * config for the entry's model ID. It colors the row depending on whether the entry belongs to the
 * current user. The background, own highlight and rank text colors come from virtual methods that
 * MyRankItemUI overrides. Ranks of 0 or below are shown as "_".
 */
using Framework;
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
    public class RankItemUI : UIBase
    {
        public new const string RESOURCE_NAME = "RankItemUI";
        /// <summary>
        /// {0} is replaced by the star sprite name.
        /// </summary>
        const string IconP = "Textures/Paragraph/{0}";
        Image _itemBg;
        Image _scoreImg;
        Text _rank;
        Text _name;
        Text _score;
        Image _division;
        /// <summary>
        /// Color channels are 0–255 values divided by 255.
        /// </summary>
        public readonly Color MyColor = new Color(59f/255,76f/255,129f/255);
        public readonly Color CardinalColor = new Color(230f / 255, 231f / 255, 217f / 255);
        public readonly Color EvenColor = new Color(220f / 255, 215f / 255, 198f / 255);
        public readonly Color TextColor = new Color(128f / 255, 119f/ 255, 110f / 255);

        public override void InitUI()
        {

            _itemBg = GetCom<Image>("ItemBg");
            _scoreImg = GetCom<Image>("ScoreImg");
            _rank = GetCom<Text>("RankText");
            _name = GetCom<Text>("Name");
            _score = GetCom<Text>("Score");
            _division = GetCom<Image>("Division");
        }

        public void SetData(RankVo data)
        {

            Sprite temp = ResourcesMgr.LoadSprite(GetStarPath(data.rank));
            // The star image is hidden whenever LoadSprite returns null.
            _scoreImg.gameObject.SetActive(temp != null);
            _scoreImg.sprite = temp;
            _division.sprite=ResourcesMgr.LoadSprite(Singleton<ConfigManager>.Instance.GetFishConfigByID(data.modelId).Icon);
            // Compares the entry's userId with the logged-in user's ID to find the own row.
            bool isMy = data.userId == AppFacade.RetrieveProxy<UserProxy>().UserId;
            // Rank 4 gets EvenColor and rank 5 CardinalColor, alternating down the list.
            _itemBg.color = isMy ? GetMyColor() : GetBGColor(data.rank, _itemBg.color);
            if (data.rank <= 0)
            {
                _rank.text = "_";
            }
            else
            {
                _rank.text = data.rank.ToString();
            }
            _rank.color = GetTextColor(data.rank, isMy);
            _name.text = data.name;
            _score.text = data.score.ToString();
            // Own row gets white name and score; other rows get TextColor.
            _name.color = _score.color = (isMy ? Color.white : TextColor);

        }

        protected virtual Color GetMyColor()
        {
            return MyColor;
        }

        /// <summary>
        /// Rank 1 gives GoldStar, 7 gives BluelStar, and 0 or 11 give null.
        /// </summary>
        public static string GetStarPath(int rank)
        {
            if (rank == 1)
            {
                return string.Format(IconP, "GoldStar");
            }
            else if (rank == 2)
            {
                return string.Format(IconP, "SilverStar");
            }
            else if (rank == 3)
            {
                return string.Format(IconP, "BronzeStar");
            }
            else if (rank >= 4 && rank <= 10)
            {
                return string.Format(IconP, "BluelStar");
            }
            return null;
        }

        protected virtual Color GetBGColor(int rank, Color oldColor)
        {
            return rank % 2 == 0 ? EvenColor : CardinalColor;
        }

        protected virtual Color GetTextColor(int rank, bool isMy)
        {
            // Rows in the top 10 and the own row use white rank text; rank 11 and beyond use
            // TextColor.
            return isMy ? Color.white : (rank <= 10 ? Color.white : TextColor);
        }
    }
}
