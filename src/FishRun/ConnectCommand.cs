/*
 * Commands for the connection flow and for entering the game. ConnectCommand connects to the
 * address in the notification body, or to GameConsts.IP when the body is null, on port 8844. On
 * success, ConnectSuccessCommand starts the ping task and opens a login screen chosen by the saved
 * token and the play mode. On failure, an alert offers a retry that sends Connect.Ready again and
 * restarts the cycle. EnterGameCommand loads the newbie scene or the main scene according to
 * UserProxy.IsNewbie.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace FishRun
{
    class ConnectCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // The cast requires the body to be a string or null.
            string ip = (string)notification.Body;
            if (ip == null)
            {
                ip = GameConsts.IP;
            }
            int port = 8844;
            Debug.LogFormat(" connect , ip = {0} , port = {1}", ip, port);
            Framework.Network.NetworkManager.Instance.Connect(ip, port);
        }
    }

    class ConnectSuccessCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            TickTaskManager.Instance.AddPingTask();
            Debug.Log("connected!!!!!");
            var token = PlayerPrefs.GetString("FishLoginTokenKey");
            // A saved token always leads to token login. Without one, the play mode picks the
            // screen, and any mode other than PVP or FreePractice shows none.
            if (string.IsNullOrEmpty(token))
            {
                if (GameConsts.playMode == PlayMode.PVP)
                {
                    UIManager.Show<SelectLoginUI, SelectLoginMediator>(UILayer.BASE_LAYER, true);
                }
                else if (GameConsts.playMode == PlayMode.FreePractice)
                {
                    UIManager.Show<TouristLoginUI, TouristLoginMediator>(UILayer.BASE_LAYER, true);
                }
            }
            else
            {
                UIManager.Show<TokenLoginUI, TokenLoginMediator>(UILayer.BASE_LAYER, true);
            }
            AddDebugInfo();
        }

        void AddDebugInfo()
        {
            if(GameConsts.playMode == PlayMode.PVP)
                UIManager.Show<DebugInfoUI, DebugInfoMediator>(UILayer.SYS_LAYER, false);
            TickTaskManager.Instance.AddFtpTsk();
        }
    }

    class ConnectFailedCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            Debug.LogWarning("can't connect server");
            new AlertBox().Alert("警告","网络未连接!", () => {
                this.SendNotification("Connect.Ready");
                },"重试");
        }

    }

    public class EnterGameCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            var proxy = AppFacade.RetrieveProxy<UserProxy>();

            if (proxy.IsNewbie)
            {
                Main.ChangeScene<NewBieScene>();
            }
            else
            {
                Main.ChangeScene<MainScene>();
            }
        }
    }
}
