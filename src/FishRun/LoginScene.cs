/*
 * Runs the login scene. OnCreateComplete maps the socket connected and connect-error messages to
 * "Connect.Success" and "Connect.Failed" notifications, marks loading done through CheckVersion,
 * and starts the background music. OnUpdate copies the config-loaded flag on every frame. The
 * scene activates only when both flags are true, and activation calls ConnectToServer.
 */
using Config;
using Framework;
using Framework.Message;
using Framework.Network;
using System;
using System.Collections.Generic;

namespace FishRun
{
    /// <summary>
    /// 登录场景
    /// </summary>
    public class LoginScene : SceneBase
    {
        private bool _loaded = false;
        private bool _isLoadConfigOver = false;

        protected override void OnCreate()
        {
            SetHostScene();

        }

        protected override void OnDestroy()
        {

        }

        protected override void OnCreateComplete()
        {

            Singleton<MessageDispatcher>.Instance.RegistMessage(ClientMessage.C_SOCKET_CONNECTED, (obj) =>
            {
                SendNotification("Connect.Success",null,null);
            });

            Singleton<MessageDispatcher>.Instance.RegistMessage(ClientMessage.C_SOCKET_CONNECT_ERROR, (obj) =>
            {
                SendNotification("Connect.Failed",null,null);
            });

            CheckVersion();

            MonoSingleton<AudioManager>.instance.PlayBg(AudioEnum.BGM_GameBGM);
        }

        protected override bool canActiveScene { get { return _loaded && _isLoadConfigOver; } }

        private void CheckVersion()
        {
            List<byte> versionData = new List<byte>();

            // This sets the first of the two flags that canActiveScene needs.
            _loaded = true;
        }

        /// <summary>
        /// 远程版本号是新版本吗？
        /// </summary>
        bool IsNewVersion(string remote, string local)
        {
            // Segments are compared left to right over the remote string's length, and the first
            // unequal pair decides. For example, remote "1.3.0" against local "1.2.9" returns true
            // at the second segment, while equal versions return false.
            string[] remoteArr = remote.Split('.');
            string[] localArr = local.Split('.');
            for (int i = 0; i < remoteArr.Length; i++)
            {
                int remv = int.Parse(remoteArr[i]);
                int locv = int.Parse(localArr[i]);
                if (remv > locv)
                {
                    return true;
                }

                if (remv < locv)
                {
                    return false;
                }
            }

            return false;
        }

        private void ConnectToServer()
        {
            // The gateway UI is shown instead of sending "Connect.Ready" when GameApp's
            // isShowGateway is set.
            if (GameApp.Instance.isShowGateway)
            {
                UIManager.Show<GateWayUI, GateWayMediator>(UILayer.BASE_LAYER, true);
            }
            else
            {
                SendNotification("Connect.Ready", null, null);
            }

        }

        protected override void OnUpdate()
        {
            // The flag is polled each frame rather than set by a callback, so activation can
            // happen no earlier than the frame after config loading finishes.
            _isLoadConfigOver = AppFacade.DManager.DDataTableManager.IsLoadConfigOver;
        }

        protected override void OnSceneActived()
        {
            ConnectToServer();
        }
    }
}
