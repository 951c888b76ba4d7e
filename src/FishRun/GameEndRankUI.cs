/*
 * Ranking screen view. InitUI finds the "RankScoreView" scroll rect, whose content is the parent
 * for rank rows, so ItemRoot works only after InitUI.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
	public class GameEndRankUI : UIBase
	{
		public const string RESOURCE_NAME = "GameEndRankUI";

		public ScrollRect scrollRect { get; private set; }

		public override void InitUI()
		{
			scrollRect = GetCom<ScrollRect>("RankScoreView");
		}

		public RectTransform ItemRoot
		{
			get { return scrollRect.content; }
		}

		public void MoveToAimPos(Vector3 pos) 
		{
			
		}
	}	
}
