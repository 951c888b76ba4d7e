/*
 * Rank row variant used for the player's own entry: own highlight and rank text stay white, and
 * the background keeps its current color whatever the rank parity.
 */
using UnityEngine;
namespace FishRun
{
    public class MyRankItemUI : RankItemUI
    {
        public new const string RESOURCE_NAME = "MyRankItemUI";

        protected override Color GetMyColor()
        {
            return Color.white;
        }

        protected override Color GetBGColor(int rank, Color oldColor)
        {
            // Returning the old color leaves the prefab's background as it is.
            return oldColor;
        }

        protected override Color GetTextColor(int rank, bool isMy)
        {
            return Color.white;
        }
    }
}
