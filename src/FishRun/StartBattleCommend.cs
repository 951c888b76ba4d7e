/*
 * Commands that send battle-phase requests to the server. Start, resource-loaded and exit each
 * send an empty request message. End battle sends one score entry per player from
 * BattleProxy.SortPlayers, with the kill count as the balance value. DataSyncCommand sends a
 * snapshot taken at the current logic frame, with four integers per player in entity-id order, so
 * three players give twelve values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Linq;
using AutoGen;
using UnityEngine;
using FishRun;
using Framework.Network;

namespace FishRun
{
    public class StartBattleCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            Debug.Log("start battle");
            var p = new CSStartBattle();
            NetworkManager.Instance.SendMsgToServer(p);
        }
    }
    //加载完成消息
    public class ResourceLoadedCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            Debug.Log("resource loaded");
            var p = new CSResourceLoaded();
            NetworkManager.Instance.SendMsgToServer(p);

        }
    }
    /// <summary>
    /// 结算
    /// </summary>
    public class EndBattleCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            Debug.Log("end battle");

            var battleProxy = AppFacade.RetrieveProxy<BattleProxy>();

            var p = new CSEndBattle();
            // Entries follow the order of SortPlayers, one per player.
            p.ScoreData = battleProxy.SortPlayers.ConvertAll(r => new EndScoreData()
            {
                Userid = r.UserId,
                Score = r.ParagraphAwardScore,
                BalanceType = StatistiCategory.BiteKill,
                BalanceValue = r.KillCount
            });
            NetworkManager.Instance.SendMsgToServer(p);
        }
    }
    /// <summary>
    /// 退出
    /// </summary>
    public class ExitBattleCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            Debug.Log("exit battle");
            var p = new CSExitBattle();
            NetworkManager.Instance.SendMsgToServer(p);
        }
    }


    public class DataSyncCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            CSDataSync msgBody = new CSDataSync();
            msgBody.FrameIndex = LockStep.LockStepManager.Instance.LogicFrameIndex;
            msgBody.Data = new List<int>();

            var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.Player);

            StringBuilder log = new StringBuilder(string.Format("frameIndex:{0},", msgBody.FrameIndex));
            var list = players.GetEntities();
            // Sorting by id gives a fixed player order that does not depend on the order
            // GetEntities returns.
            Array.Sort(list, (a, b) =>
            {
                return a.id.value.CompareTo(b.id.value);
            });
            for (int i = 0; i < list.Length; i++)
            {
                var entity = list[i];
                var x = 0;
                var z = 0;
                var mana = 0;
                if (entity.hasControlledCharacter)
                {
                    // Scaling by 10000 and truncating keeps four decimals, so a position x of
                    // 1.23456 becomes 12345. Mana keeps three decimals, so 2.5 becomes 2500.
                    // Entities without a controlled character contribute zeros.
                    x = (int)(entity.controlledCharacter.value.position.value.x * 10000);
                    z = (int)(entity.controlledCharacter.value.position.value.z * 10000);
                    mana = (int)(entity.controlledCharacter.value.mana.value * 1000);
                    log.Append(string.Format("   [x:{0},y:{1}],[x:{2},y={3}] mana = {4} ", x, z, entity.controlledCharacter.value.position.value.x,
                        entity.controlledCharacter.value.position.value.z, mana));
                }
                msgBody.Data.Add(x);
                msgBody.Data.Add(z);
                msgBody.Data.Add(mana);
                // The random draw happens once per player, and the fourth value adds it to the
                // creep count: a draw of 417 with 12 creeps adds 429.
                int rand = RandomHelper.Range(1,1000);
                int count = SingletonMono<GameController>.Instance.creepCountNum;
                log.Append(string.Format(" rand = {0} , npcCount = {1}",rand,count));
                msgBody.Data.Add(rand + count);
            }
            NetworkManager.Instance.SendMsgToServer(msgBody);
        }
    }
}
