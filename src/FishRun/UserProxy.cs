using AutoGen;
using Config;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Serves as the PureMVC proxy for user state. Persistent fields read and write through the
    /// UserData stored in Data by SetUserData, so those properties need SetUserData to have run
    /// first. Session-only sign-in state lives in UserRealTimeData, created in the constructor. The
    /// proxy also derives paragraph (tier and star) information from the paragraph config and holds
    /// the leaderboard and daily-competition rank lists.
    /// </summary>
    public class UserProxy : Proxy
    {
        public new const string NAME = "UserProxy";
        bool isOpenGameQuality = false;
        UserRealTimeData userRealTimeData;
        public UserProxy() : base(NAME)
        {
            userRealTimeData = new UserRealTimeData();
        }

        UserData userData { get { return Data as UserData; } }

        public int UserId { get { return userData.UserId; } }

        public int PlayerParagraphScore { get { return userData.ParagraphScore; } set { userData.ParagraphScore = value; } }

        public int CurParaAwardScore { get; set; }

        public List<int> CardList { get { return userData.PlayerData.CardList; } }

        public int LoginDays { get { return userData.PlayerData.LoginDays; } }

        public int GameCount { get { return userData.PlayerData.GameCount; } set { userData.PlayerData.GameCount = value; } }

        public string UserName { get { return userData.UserName; } set { userData.UserName = value; } }

        public string PlayerName { get { return userData.PlayerData.PlayerName; } }

        public bool IsNewbie
        {
            get { return userData.IsNovice; }
            set
            {
                //新手完成(首次，领取奖励或继续游戏)
                if (userData.IsNovice || (!value))
                {
                    isOpenGameQuality = true;
                }

                userData.IsNovice = value;
            }
        }

        public bool IsOpenGameQulity { get { return isOpenGameQuality; } set { isOpenGameQuality = value; } }
        public int ModelId { get { return userData.PlayerData.ModelId; } set { userData.PlayerData.ModelId = value; } }

        /// <summary>
        /// Counts thresholds across all configs in table iteration order, stopping at the first
        /// threshold above curScore. With thresholds 100, 200, 300, 400 and a score of 250, it
        /// returns 2.
        /// </summary>
        private int CountMetThresholds(int curScore)
        {
            int level = 0;
            PlayerParagraphConfigTable paragraphConfigTable = Singleton<ConfigManager>.Instance.TryGetConfig<PlayerParagraphConfigTable>();
            foreach (KeyValuePair<int, PlayerParagraphConfig> kv in paragraphConfigTable.Table)
            {
                foreach (int i in kv.Value.Data)
                {
                    if (curScore < i)
                    {
                        return level;
                    }
                    level++;
                }
            }
            return level;
        }

        /// <summary>
        /// Returns null when no config matches curScore. Otherwise it fills the star count, the
        /// level, and the min and max of the current band from that config's ascending thresholds
        /// in Data.
        /// </summary>
        public ParagraphVo GetParagraphVo(int curScore)
        {
            ParagraphVo vo = null;
            PlayerParagraphConfig config = Singleton<ConfigManager>.Instance.GetParagraphConfig(curScore);
            if (config == null)
            {
                return vo;
            }

            vo = new ParagraphVo();
            vo.config = config;
            vo.score = curScore;
            vo.isMaxLevel = config.Paragraph == "MAX";
            vo.starMaxCount = (config.Data == null || config.Data.Count == 0) ? 0 : config.Data.Count;

            if (config.Data == null || config.Data.Count == 0)
            {
                vo.activeStarCount = 0;
                // A config without thresholds has no stars and is reported as level 1.
                vo.level = 1;
            }
            else if (curScore >= config.Data[config.Data.Count - 1])
            {
                vo.activeStarCount = config.Data.Count;
                // At or above the last threshold, every star is active, and the MAX paragraph
                // reports int.MaxValue as its level.
                vo.level = vo.isMaxLevel ? int.MaxValue : CountMetThresholds(curScore);
            }
            else
            {
                PlayerParagraphConfigTable paragraphConfigTable = Singleton<ConfigManager>.Instance.TryGetConfig<PlayerParagraphConfigTable>();
                bool flag = false;
                vo.level = 0;
                // This counts thresholds met across the whole table in the same way as
                // CountMetThresholds, breaking out of both loops at the first threshold above
                // curScore.
                foreach (KeyValuePair<int, PlayerParagraphConfig> kv in paragraphConfigTable.Table)
                {
                    foreach (int i in kv.Value.Data)
                    {
                        if (curScore >= i)
                        {
                            vo.level++;  
                        }
                        else
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        break;
                    }

                }

              
                // This finds the band containing curScore. With Data [100, 200, 300] and a score
                // of 250, i=1 matches and 2 stars are active. A score of 50 matches no band and
                // leaves 0 stars.
                for (int i = 0; i < config.Data.Count - 1; i++)
                {
                    if (curScore >= config.Data[i] && curScore < config.Data[i+1])
                    {
                        vo.activeStarCount = i + 1;
                        break;
                    }
                }
            }

            if (vo.activeStarCount == 0)
            {
                vo.max = 0;
                vo.min = 0;
            }
            else if (vo.activeStarCount == vo.starMaxCount)
            {
                // With all stars active, the band runs from the last threshold to config.CurMax.
                // For example, with Data [100, 200, 300] the band is 300 to CurMax.
                vo.max = config.CurMax;
                vo.min = config.Data[config.Data.Count - 1];
            }
            else
            {
                // Partial progress uses the active star's surrounding thresholds; for 2 stars with
                // [100, 200, 300], min is 200 and max is 300.
                vo.max = config.Data[vo.activeStarCount];
                vo.min = config.Data[vo.activeStarCount - 1];
            }

            return vo;
        }

        RankVo _localRankData;

        public RankVo LocalRankData
        {
            get
            {
                // The entry is built lazily from the user's own fields with rank -1. If SetRankVo
                // later finds no entry for the user, this field becomes null and the default is
                // rebuilt on the next get.
                if (_localRankData == null)
                {
                    _localRankData = new RankVo()
                    {
                        isLocal = true,
                        rank = -1,
                        score = PlayerParagraphScore,
                        userId = UserId,
                        name = UserName,
                        modelId = ModelId,
                    };
                }
                // The name is refreshed on every read, so a renamed user shows the new name even
                // on a cached entry.
                _localRankData.name = UserName;
                return _localRankData;
            }
        }

        List<RankVo> _rankVos = null;

        public List<RankVo> RankVos { get { return _rankVos; } }

        /// <summary>
        /// _rankVos stays null until SetRankVo runs, so this property needs SetRankVo to have been
        /// called first.
        /// </summary>
        public int RankCount { get { return _rankVos.Count; } }

        public void SetRankVo(List<RankData> data)
        {
            _rankVos = new List<RankVo>();
            // Model ids are clamped to the range 1 to MAXFishConfigID, so 0 becomes 1. isLocal
            // marks the entry whose id matches the current user.
            _rankVos = data.ConvertAll(e => new RankVo()
            {
                isLocal = e.UserId == UserId,
                name = e.Name,
                rank = e.Rank,
                score = e.Score,
                userId = e.UserId,
                modelId = Mathf.Clamp(e.ModelId, 1, Singleton<ConfigManager>.Instance.MAXFishConfigID),
            });

            _localRankData = _rankVos.Find(r => r.userId == UserId);
        }

        public RankVo GetRankVo(int index)
        {
            // An out-of-range index returns null instead of throwing.
            if (index < 0 || index >= _rankVos.Count)
            {
                return null;
            }

            return _rankVos[index];
        }

        RankData m_SelfDailyConpetitionRank = null;
        public RankData SelfDailyConpetitionRank
        {
            get { 
                // Until SetSelfDailyConpetitionRank runs, this returns a default entry with rank
                // -1 and score 0.
                if(m_SelfDailyConpetitionRank == null)
                {
                    m_SelfDailyConpetitionRank = new RankData() 
                    {
                        UserId = UserId, 
                        Rank = -1,
                        Score = 0, 
                        Name = UserName, 
                        ModelId = ModelId 
                    };
                }
                return m_SelfDailyConpetitionRank;
             }
        }

        List<RankData> m_DailyConpetitionRankList = null;

        public List<RankData> DailyConpetitionRankList { get { return m_DailyConpetitionRankList; } }

        public void SetDailyConpetitionRankList(List<AutoGen.RankData> dataList)
        {
            // The same list instance is reused and refilled, so a reference taken from
            // DailyConpetitionRankList sees the new contents.
            if(m_DailyConpetitionRankList == null)
            {
                m_DailyConpetitionRankList = new List<RankData>();
            }
            m_DailyConpetitionRankList.Clear();
            m_DailyConpetitionRankList.AddRange(dataList);
        }

        public void SetSelfDailyConpetitionRank(RankData self)
        {
            // The fields are copied into a new RankData, so later changes to the argument object
            // do not affect the stored entry.
            m_SelfDailyConpetitionRank = new RankData() {UserId = self.UserId, Rank = self.Rank, Score = self.Score, Name = self.Name, ModelId = self.ModelId };
        }

        public void OnGetNewModel(int modelId)
        {
            userData.PlayerData.CardList.Add(modelId);
        }

        public void SetSignInDays(int day)
        {
            userRealTimeData.SignInDays = day;
            // Marking HasLogin here is what makes MainScene skip the sign-in list request on later
            // entries.
            userRealTimeData.HasLogin = true;
        }

        public bool GetHasLogin()
        {
            return userRealTimeData.HasLogin;
        }

        public int SignInDays { get { return userRealTimeData.SignInDays; } }

        public void SetUserData(UserData data)
        {
            Data = data;
        }
    }
}

/// <summary>
/// Serves as the body of "Battle_Change_Buff": BattleMediator passes buffType and value to the
/// view's SetBuffFillAmount.
/// </summary>
public class BuffVo
{
    public BuffType buffType;
    public float value;
}
