/*
 * Draws one row of the end-of-battle ranking. InitUI caches the row's labels and images. SetData
 * stores a BattleEndInfoVO and redraws from it. Ranks 10 or below show a rank background sprite
 * and white rank text. The local player's row gets the highlight colour with all text white, while
 * other rows alternate two background colours by rank parity. The head icon comes from the fish
 * config of the entry's model id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
	public class GameEndRankItem : UIBase
	{
		public const string RESOURCE_NAME = "GameEndRankItem";

		/// <summary>
		/// Background for odd-ranked rows that are not the local player.
		/// </summary>
		public readonly Color CardinalColor = new Color(0.9019608f, 0.90588236f, 0.8509804f);
		/// <summary>
		/// Background for even-ranked rows of other players. EvenTextColor below is the text colour
		/// for every non-local row, odd or even.
		/// </summary>
		public readonly Color EvenColor = new Color(0.8627451f, 0.84313726f, 0.7764706f);
		public readonly Color EvenTextColor = new Color(0.5019608f, 0.46666667f, 0.43137255f);
		/// <summary>
		/// Background of the local player's row.
		/// </summary>
		public readonly Color MyColor = new Color(0.23137255f, 0.29803923f, 0.5058824f);

		private const string bgIconPar = "jiesuan_star_";
		private BattleEndInfoVO vo;

		private Text rankText;
		private Text nameText;
		private Text killText;
		private Text scoreText;
		private Text awardScoreText;
		private Image rankBg;
		private Image bg;
		private Image headIcon;

		public override void InitUI()
		{
			rankText        = GetCom<Text>("Rank");
			nameText        = GetCom<Text>("Name");
			killText        = GetCom<Text>("Kill");
			scoreText       = GetCom<Text>("Score");
            awardScoreText  = GetCom<Text>("AwardScore");
			rankBg          = GetCom<Image>("RankBg");
			// The background is the Image on the row's own object, not a child.
			bg              = GetComponent<Image>();

			headIcon        = GetCom<Image>("HeadIcon");
        }

		public void SetData(BattleEndInfoVO info)
		{
			vo = info;
			ShowData();
		}
		private void ShowData()
		{
			// A null entry leaves the row as it was.
			if (vo != null)
			{
				rankBg.sprite = ResourcesMgr.LoadSprite(RankItemUI.GetStarPath(vo.rank));
                // The sprite shows only for ranks 10 or below. For example, rank 11 hides it, and
                // its rank text gets the fixed non-white colour instead of white.
                rankBg.gameObject.SetActive(vo.rank <= 10);
                rankText.color = vo.rank <= 10 ? Color.white : new Color(0.62352943f, 0.49411765f, 0.043137256f);
				rankText.text = vo.rank.ToString();
				nameText.text = vo.name;
				killText.text = vo.killCount.ToString();
				scoreText.text = Utils.BattleUtils.ShowMass(vo.score);
                awardScoreText.text = vo.awardSocre.ToString();
				// The local check comes first, so the local row is highlighted whatever its
				// parity. Only this branch sets the rank text colour; other rows keep the colour
				// chosen earlier.
				if (vo.isLocal)
				{
					bg.color = MyColor;
                    awardScoreText.color = Color.white;
                    nameText.color = Color.white;
                    killText.color = Color.white;
                    scoreText.color = Color.white;
                    rankText.color = Color.white;
                }
                else if (vo.rank % 2 == 0)
				{
					bg.color = EvenColor;
                    awardScoreText.color = EvenTextColor;
                    nameText.color = EvenTextColor;
                    killText.color = EvenTextColor;
                    scoreText.color = EvenTextColor;
                }
				else
				{
					bg.color = CardinalColor;
                    awardScoreText.color = EvenTextColor;
                    nameText.color = EvenTextColor;
                    killText.color = EvenTextColor;
                    scoreText.color = EvenTextColor;
                }
                // The fish config for modelId is read without a check, so one must exist for every
                // entry.
                headIcon.sprite = ResourcesMgr.LoadSprite(Singleton<ConfigManager>.Instance.GetFishConfigByID(vo.modelId).Icon);
			}
		}

	}

}
