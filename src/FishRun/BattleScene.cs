using Config;
using Framework;
using Framework.Message;
using Framework.Network;
using Framework.Queue;
using System;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Runs the battle scene lifecycle. OnCreate sets the host scene, holds activation by setting
    /// RemoveLodding to false, and starts the battle music. OnCreateComplete fills and registers
    /// BattleProxy before showing BattleUI, because BattleMediator's constructor reads that proxy.
    /// OnDestroy clears GameController, removes the battle and lobby proxies, unloads assets and
    /// forces a GC.
    /// </summary>
    public class BattleScene : SceneBase
    {
        public GameObject BattlePlaneObj;
        protected override void OnCreate()
        {
            string name = "BattleScene";
            SetHostScene(name);
            // canActiveScene returns this flag, so the scene does not activate until something
            // sets RemoveLodding to true.
            RemoveLodding = false;
            MonoSingleton<AudioManager>.instance.PlayBg(AudioEnum.BGM_DayBGMInBattle);

        }

        protected override void OnDestroy()
        {
            SingletonMono<GameController>.Instance.Clear();
            AppFacade.RemoveProxy<BattleProxy>();
            AppFacade.RemoveProxy<LobbyProxy>();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        protected override void OnCreateComplete()
        {
            BattleProxy proxy = new BattleProxy();
            // SetData runs before registration, so the mediator's first read of SortPlayers and
            // LocalPlayerId sees filled data.
            proxy.SetData();
            AppFacade.RegisterProxy(proxy);
            LoadResource();
            InitConfig();
            UIManager.Show<BattleUI, BattleMediator>(UILayer.BASE_LAYER, true);
        }
        void LoadResource()
        {
            SingletonMono<GameController>.Instance.LoadResource();
        }
        void InitConfig()
        {

            BattlePlaneObj = GameObject.Find("BattlePlane");
            if(BattlePlaneObj != null)
            {
                MapStruct mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
                // The plane is scaled from map config "1". For example, sceneW 100 and sceneL 200
                // give a scale of (19, 1, 30); if no "BattlePlane" object exists, nothing is
                // scaled.
                BattlePlaneObj.gameObject.transform.localScale = new Vector3(mapStruct.sceneW*0.19f, 1, mapStruct.sceneL * 0.15f);
            }
        }

        protected override void OnSceneActived()
        {
            // A local server is created only in local mode, and only once the scene has been
            // activated.
            if (GameConsts.IsLocal)
            {
                Singleton<NetworkManager>.Instance.CreateLocalServer();
            }
        }


        public bool RemoveLodding { get; set; }

        protected override bool canActiveScene
        {
            get
            {
                return RemoveLodding;
            }
        }

        protected override void OnUpdate()
        {
        }
    }
}
