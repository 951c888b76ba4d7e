/*
 * Holds one battle participant's identity and match state. The constructor wraps a PlayerData,
 * records the master and local flags, and marks the player as AI when the config lookup finds an
 * AI entry for the given id. Score and Rank are set from outside, and Rank then picks the award
 * that ParagraphAwardScore reads from the world config.
 */
using AutoGen;

namespace FishRun
{
    using Config;
    using UnityEngine;
    using Framework;
    using System.Collections.Generic;

    public class BattlePlayer
    {
        private int _id;
        private PlayerData _data;
        private bool _isMaster;
        private bool _isLocal;
        private bool _isPlayerAI;
        private int _playerAIId;
        private int _score;
        private int _rank;

        /// <summary>
        /// -1 means no model has been picked yet. An AI player's first PlayerConfigId read replaces
        /// it with a random value, and later reads reuse that value.
        /// </summary>
        private int FakePlayerConfigId = -1;

        public BattlePlayer(int id, PlayerData playerData, bool isMaster = false, bool isLocal = false, int AIConfigId = -1)
        {
            _id = id;
            _data = playerData;
            _isMaster = isMaster;
            _isLocal = isLocal;
            _playerAIId = AIConfigId;
            PlayerAIConfig playerAIConfig = Singleton<ConfigManager>.Instance.GetPlayerAIConfigByID(AIConfigId);
            // 是否是人机
            _isPlayerAI = (playerAIConfig != null);

            Level = 1;
        }

        public int Id
        {
            get { return _id; }
        }

        public string PlayerName
        {
            get { return _data.PlayerName; }
        }

        public bool IsMaster
        {
            get { return _isMaster; }
        }

        public bool IsLocal
        {
            get { return _isLocal; }
        }

        public int PlayerConfigId
        {
            get
            {
                // Human players use their own ModelId, falling back to 1 when it is zero or
                // negative. AI players get a model drawn once and then kept, so their look stays
                // the same for the whole battle.
                if (IsPlayerAI && FakePlayerConfigId < 0)
                {
                    FakePlayerConfigId = RandomHelper.Range(1, 5);
                    return FakePlayerConfigId;
                }
                else
                {
                    if (IsPlayerAI)
                    {
                        return FakePlayerConfigId;
                    }
                    else
                    {
                        return _data.ModelId <= 0 ? 1 : _data.ModelId;
                    }
                }
            }
        }

        private int mass = 10;
        public int Mass { get { return mass; } }

        public bool IsPlayerAI
        {
            get { return _isPlayerAI; }
        }

        public int PlayerAIId
        {
            get { return _playerAIId; }
        }

        public int Level { get; set; }

        public int Score
        {
            get { return _score; }
            set { _score = value; }
        }

        public int Rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        public int KillCount
        {
            get { return 0; }
        }

        /// <summary>
        /// The award list is cached from the world config on first read. If the config gives null,
        /// it is fetched again on the next read.
        /// </summary>
        private List<int> vs;

        public int ParagraphAwardScore
        {
            get
            {
                if (vs == null) { vs = Contexts.sharedInstance.game.worldConfig.value.ParagraphAwardSocre;}
                if (vs == null) { return 0; }
                // A rank past the end of the list, or one not yet assigned (0), pays the last
                // entry. With three entries, rank 2 reads vs[1], and rank 0 or 5 reads vs[2].
                if (Rank > vs.Count || Rank <=0) return vs[vs.Count-1];
                return vs[Rank - 1];
            }
        }

		public int UserId {
			get{
				return _data.UserId;
			}
		}
    }
}
