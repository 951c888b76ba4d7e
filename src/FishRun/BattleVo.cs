using Config;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Holds plain data objects used as notification bodies and view data, with no behaviour.
    /// BattleMediator reads PlayerAliveVO from Battle.PlayerAliveStatus. UserProxy.GetParagraphVo
    /// fills ParagraphVo, and UserProxy builds RankVo lists from server rank data.
    /// </summary>
    public class ManaChangeVO
    {
        public int playerId;
        public int mana;
        public int diff;
    }

    public class PlayerAliveVO
    {
        public int playerId;
        public bool isAlive;
    }

    public class PlayerBuffVO
    {
        public int playerId;
        public int buffId;
        public bool isShow;
        public float cdTime;
    }

    public class DayStatusfVO
    {
        public float time;
        public DayStatus status;
    }

    public class ScoreChangeVO
    {
        public int id;
        public int changed;
        public int score;
    }

    public class BattleEndInfoVO
    {
        public int rank;
        public int score;
        public string name;
        public int killCount;
        public int awardSocre;
        public bool isLocal;
        public int modelId;
    }

    public class ParagraphVo
    {
        public PlayerParagraphConfig config;
        /// <summary>
        /// min and max bound the current star band; both are 0 when no star is active, as set by
        /// UserProxy.GetParagraphVo.
        /// </summary>
        public int min;
        public int max;
        public int score;
        public int activeStarCount;
        public int starMaxCount;
        public bool isMaxLevel;

        public int level;
    }

    public class RankVo
    {
        public int userId;
        public int rank;
        public int score;
        public int modelId;
        public string name;
        /// <summary>
        /// Set to true by UserProxy for the entry whose userId matches the current user.
        /// </summary>
        public bool isLocal = false;
    }
}
