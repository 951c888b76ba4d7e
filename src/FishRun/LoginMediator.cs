/*
 * Logs in as soon as the login screen is built, sending the device id as the name. Success is
 * passed on as "Game.EnterGame". Failure shows a blocking alert with the error code, whose only
 * button quits the application.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Framework.Network;

namespace FishRun
{
    public class LoginMediator : Mediator
    {
        public new const string NAME = "LoginMediator";

        private LoginUI _ui;

        public LoginMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as LoginUI;
            _ui.InitUI();
            AutoGen.CSLogin loginMsg = new AutoGen.CSLogin();
            loginMsg.Name = Assets.Scripts.Framework.Utils.DeviceUtil.DeviceId;
            NetworkManager.Instance.SendMsgToServer(loginMsg);
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                "Login.LoginSuccess",
                "Login.LoginFailed"
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "Login.LoginSuccess")
            {
                // Sending "Game.EnterGame" leaves the next step to whatever command handles that
                // name.
                SendNotification("Game.EnterGame");
            }
            else if (notification.Name == "Login.LoginFailed")
            {
                // The failure body must be a boxed int error code; unboxing throws if it holds
                // anything else.
                int num = (int)notification.Body;
                Debug.Log("login failed");
                new AlertBox().Alert("错误", string.Format("游戏登录失败，ErrorCode： {0}",num), () => {
                    Application.Quit();
                }, "退出");
            }
        }

    }
}
