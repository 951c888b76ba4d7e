/*
 * Score row for a battle player, showing the user ID, the rank and the score. For ranks 3 and
 * below, the rank text is swapped for a medal sprite. SetData stores the player and refreshes
 * through ResetScore, which colors the local player yellow and others white. SetPlayerSingleData
 * fills the same fields but colors name and rank a fixed cyan. Both do nothing for a null player
 * and hide the background object.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
    public class PlayerScoreItem : UIBase
    {
        public new const string RESOURCE_NAME = "PlayerScoreItem";

        Text scoreText;
        Text rankText;
        Text nameText;
        BattlePlayer player;
        GameObject bg;
        Image rankBg;
        public override void InitUI()
        {
            scoreText = GetCom<Text>("Score");
            rankText = GetCom<Text>("rank");
            nameText = GetCom<Text>("Name");
            bg = GetObj("Bg");
            rankBg = GetCom<Image>("rankBg");
        }

        public void SetData(BattlePlayer player)
        {
            this.player = player;
            ResetScore();
        }

        public void SetPlayerSingleData(BattlePlayer player)
        {
            this.player = player;
            if (player != null)
            {
                // The name label shows the numeric UserId.
                nameText.text = player.UserId.ToString();
                rankText.text = player.Rank.ToString();
                scoreText.text = player.Score.ToString();
                bg.SetActive(false);
                // Cyan from RGB 68, 239, 254 scaled to 0–1.
                nameText.color = new Color(68f / 255, 239f / 255, 254f / 255);
                rankText.color = new Color(68f / 255, 239f / 255, 254f / 255);
                ShowTopThreeRankImage(player.Rank);
            }
            
        }

        public void ResetScore()
        {
            if (player != null)
            {
                scoreText.text = player.Score.ToString();
                nameText.text = player.UserId.ToString();
                rankText.text = player.Rank.ToString();
                bg.SetActive(false);
                // Local player gets yellow name and rank; others white.
                SetLocalStatus(player.IsLocal);
                ShowTopThreeRankImage(player.Rank);
            }
        }

        void SetLocalStatus(bool isLocal)
        {
            nameText.color = isLocal ? Color.yellow : Color.white;
            rankText.color = isLocal ? Color.yellow : Color.white;
        }

        void ShowTopThreeRankImage(int rank)
        {
            // Ranks 0 or below also take this branch; no sprite is loaded for them, so the image
            // keeps its current sprite.
            if (rank <= 3)
            {
                rankBg.gameObject.SetActive(true);
                rankText.gameObject.SetActive(false);
                Image ima = rankBg.GetComponent<Image>();
                if (rank == 1) { ima.sprite = ResourcesMgr.LoadSprite("Textures/Battle/zhandou_leibiao1"); }
                else if (rank == 2) { ima.sprite = ResourcesMgr.LoadSprite("Textures/Battle/zhandou_leibiao2"); }
                else if (rank == 3) { ima.sprite = ResourcesMgr.LoadSprite("Textures/Battle/zhandou_leibiao3");}
                // Resizes the medal image to the loaded sprite.
                ima.SetNativeSize();
            }
            else
            {
                // Rank 4 and above show the plain rank number instead of a medal.
                rankBg.gameObject.SetActive(false);
                rankText.gameObject.SetActive(true);
            }
        }
    }
}
