/*
 * Runs guest login. On creation it prepares the login screen and sends the server a tourist
 * message carrying the device ID. It then waits for the registration result notifications,
 * entering the game on success and only logging on failure.
 */
using System.Collections.Generic;
using Aliyun.OSS;
using Assets.Scripts.Framework.Utils;
using AutoGen;
using Framework.Network;
using FishRun;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace FishRun
{
    public class TouristLoginMediator : Mediator
    {
        public new const string NAME = "TouristLoginMediator";

        private TouristLoginUI _ui;

        public TouristLoginMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            // The cast throws if the view is not a TouristLoginUI.
            _ui = (TouristLoginUI) viewComponent;
            _ui.InitUI();

            CSTourist msg = new CSTourist();
            msg.DeviceId = DeviceUtil.DeviceId;
            NetworkManager.Instance.SendMsgToServer(msg);

        }

        public override IList<string> ListNotificationInterests()
        {
            // These names must match the sent notifications exactly, including the "Rigister"
            // spelling.
            return new List<string> {"Tourist.RigisterFailed", "Tourist.RigisterSuccess"};
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "Tourist.RigisterSuccess")
            {
                SendNotification("Game.EnterGame");
            }
            else if (notification.Name == "Tourist.RigisterFailed")
            {
                Debug.Log("tourist rigister is failed!");
            }
        }
    }
}
