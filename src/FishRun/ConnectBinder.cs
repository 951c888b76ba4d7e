/*
 * Maps notification names to the command classes that run when each name is sent, in three groups:
 * connection lifecycle, battle requests to the server, and game startup and entry. A name must
 * exactly match the string given to SendNotification, for example "Connect.Ready", which
 * ConnectFailedCommand sends to retry.
 */
using PureMVC.Interfaces;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// 链接
    /// </summary>
    public class ConnectBinder : BinderBase
    {
        protected override void BindCommands()
        {
            base.RegisterCommand("Connect.Ready", typeof(ConnectCommand));
            base.RegisterCommand("Connect.Success", typeof(ConnectSuccessCommand));
            base.RegisterCommand("Connect.Failed", typeof(ConnectFailedCommand));
        }



    }
    /// <summary>
    /// 进入比赛
    /// </summary>
    public class BattleBinder : BinderBase
    {
        protected override void BindCommands()
        {
            base.RegisterCommand("Battle.SubmitStartBattle", typeof(StartBattleCommand));
            base.RegisterCommand("Battle.SubmitResourceLoaded", typeof(ResourceLoadedCommand));
            base.RegisterCommand("Battle.SubmitEndBattle", typeof(EndBattleCommand));
            base.RegisterCommand("Battle.SubmitExitBattle", typeof(ExitBattleCommand));

            base.RegisterCommand("Battle.SubmitSyncData", typeof(DataSyncCommand));
        }
    }

    public class StartUpBinder : BinderBase
    {
        protected override void BindCommands()
        {
            base.RegisterCommand("Game.StartUp", typeof(StartupCommand));
            base.RegisterCommand("Game.EnterGame", typeof(EnterGameCommand));
        }
    }
}
