/*
 * Runs the main menu scene. It registers LobbyProxy before showing HomeUI, then sends
 * "HomeUI_OnChangeModel" and checks the main-scene delay queue. It requests the sign-in list only
 * while UserProxy reports no login this session. Activation waits until a three-second timer
 * counts down in OnUpdate.
 */
using Framework;
using Framework.Queue;
using Framework.Network;
using AutoGen;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// 主菜单场景
    /// </summary>
    public class MainScene : SceneBase
    {
        /// <summary>
        /// This is a countdown in seconds; OnUpdate subtracts Time.deltaTime, and activation
        /// becomes allowed once it goes below 0.
        /// </summary>
        float time = 3;


        protected override void OnCreate()
        {
            SetHostScene();
            MonoSingleton<AudioManager>.instance.PlayBg(AudioEnum.BGM_GameBGM);
        }

        protected override void OnDestroy()
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        protected override void OnCreateComplete()
        {

            AppFacade.RegisterProxy(new LobbyProxy());
            UIManager.Show<HomeUI, HomeMediator>(UILayer.BASE_LAYER, true);

            AppFacade.SendNotification("HomeUI_OnChangeModel");
            Singleton<DelayMessageQueue>.Instance.CheckMainSceneQueue();

            // GetHasLogin turns true only when UserProxy.SetSignInDays runs, so the request
            // repeats on each entry until that happens.
            if (!AppFacade.RetrieveProxy<UserProxy>().GetHasLogin())
            {
                CSGetSignInList cSGetSignIn = new CSGetSignInList();
                Singleton<NetworkManager>.Instance.SendMsgToServer(cSGetSignIn);
            }

        }
        protected override void OnSceneActived()
        {

        }

        protected override bool canActiveScene
        {
            get
            {
                return time < 0;
            }
        }

        protected override void OnUpdate()
        {
            time -= Time.deltaTime;
        }
    }
}
