/*
 * Logs in automatically with a stored token. The constructor reads the token from PlayerPrefs and
 * sends it at once. On success it enters the game; on failure it closes this view and opens the
 * phone-or-tourist choice in PVP mode or the tourist login in PVE mode.
 */
using AutoGen;
using FishRun;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace FishRun
{
    public class TokenLoginMediator : Mediator
    {
        public new const string NAME = "TokenLoginMediator";

        private TokenLoginUI _ui;

        public TokenLoginMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as TokenLoginUI;
            _ui.InitUI();

            // 从本地获取token
            var token = PlayerPrefs.GetString("FishLoginTokenKey");
            var msg = new CSTokenLogin { Token = token };
            Framework.Network.NetworkManager.Instance.SendMsgToServer(msg);
        }

        public override System.Collections.Generic.IList<string> ListNotificationInterests()
        {
            return new System.Collections.Generic.List<string>() 
            {
                TokenLogin.LoginSuccess,
                TokenLogin.LoginFailed
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == TokenLogin.LoginSuccess)
            {
                SendNotification(Game.EnterGame);
            }
            else if (notification.Name == TokenLogin.LoginFailed)
            {
                UIManager.Close<TokenLoginUI>();
                // Any other play mode leaves no login view open after this one closes.
                if (GameConsts.playMode == PlayMode.PVP)
                {
                    UIManager.Show<SelectLoginUI, SelectLoginMediator>(UILayer.BASE_LAYER, true);
                }
                else if (GameConsts.playMode == PlayMode.PVE)
                {
                    UIManager.Show<TouristLoginUI, TouristLoginMediator>(UILayer.BASE_LAYER, true);
                }
            }
        }
    }
}
