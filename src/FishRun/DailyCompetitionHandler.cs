/*
 * Handles the daily competition rank reply, message 55. On Result 0 it stores the rank list and,
 * when present, the player's own entry in UserProxy, then notifies success. Any other result
 * notifies failure. When SelfData is null, the previously stored own rank is left unchanged.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using UnityEngine;
using AutoGen;

using Framework.Message;
using Framework;

namespace FishRun
{
    /// <summary>
    /// 每日竞赛
    /// </summary>
    public class DailyCompetitionHandler : HandlerBase
    {
        protected override void RegisterMessages()
        {
            RegisterMessage(55, OnGetDailyRacedRank);
        }

        private void OnGetDailyRacedRank(IMessage obj)
        {
            var msg = obj as MessageElement;
            SCGetDailyRacedRank p = msg.GetMessageBody() as SCGetDailyRacedRank;
            if (p.Result == 0)
            {
                var proxy = AppFacade.RetrieveProxy<UserProxy>();
                proxy.SetDailyConpetitionRankList(p.RankList);
                if (p.SelfData != null)
                {
                    proxy.SetSelfDailyConpetitionRank(p.SelfData);
                }

                SendNotification("DailyCompetition_GetRank_Success");
            }
            else
            {
                SendNotification("DailyCompetition_GetRank_Faifed");
            }
        }
    }
}
