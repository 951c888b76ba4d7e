/*
 * Game-over view. InitUI finds the rank and score labels by child name, and SetRank and SetScore
 * write numbers into them.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
	public class GameOverUI : UIBase
	{
		public const string RESOURCE_NAME = "GameOverUI";
		private Text rank;
		private Text score;


		public override void InitUI()
		{
			rank  = GetCom<Text>("Rank");
			score = GetCom<Text>("Score");
		}

		public void SetRank(int rank)
		{
			// Only 0 to 9 pass. For example, 10 or -1 logs an error and leaves the label
			// unchanged.
			if (rank < 0 || rank > 9)
			{
				Debug.LogError("rank mast in 1~9,but now is " + rank);
				return;
			}
			this.rank.text = rank.ToString();
		}

		public void SetScore(int score)
		{
			this.score.text = score.ToString();
		}
	}	
}
