/*
 * Logs out as soon as the logout screen is built, sending the token saved under
 * "FishLoginTokenKey". On success it opens the login-choice screen and closes itself; on failure
 * it shows a tip.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Framework.Network;

namespace FishRun
{
    public class LogoutMediator : Mediator
    {
        public new const string NAME = "LogoutMediator";

        private LogoutUI _ui;

        public LogoutMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as LogoutUI;
            _ui.InitUI();
            AutoGen.CSLogout loginMsg = new AutoGen.CSLogout();
            loginMsg.Token = PlayerPrefs.GetString("FishLoginTokenKey");
            NetworkManager.Instance.SendMsgToServer(loginMsg);
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                "Logout.LogoutSuccess",
                "Logout.LogoutFailed"
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "Logout.LogoutSuccess")
            {
                // Opening the login-choice screen before closing LogoutUI leaves no moment with
                // neither shown.
                UIManager.Show<SelectLoginUI, SelectLoginMediator>(UILayer.BASE_LAYER);
                UIManager.Close<LogoutUI>();
            }
            else if (notification.Name == "Logout.LogoutFailed")
            {
                UIManager.ShowTips("logout failed");
            }
        }

    }
}
