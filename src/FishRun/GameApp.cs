/*
 * Acts as the game's app root. OnPreAppCreate sets background running, no screen sleep and 30 fps,
 * registers Thrift messages and starts the managers. OnAppCreate then runs Init, which copies
 * globalData into GameConsts and runs a BlockList holding the config step. When that list
 * finishes, OnInitDone sends the startup notification and switches to the login scene. Update
 * drives the tick managers each frame, and quitting disconnects the network before the base quit
 * logic.
 */
using WELRARIO;
using UnityEngine;
using Framework.Network;
using Framework.Common;
using Framework;
using System.Collections.Generic;

namespace FishRun
{
    public class GameApp : AppBase
    {
        public bool isShowGateway = false;

        public static GameApp _instance = null;

        /// <summary>
        /// Returns the cached instance and searches with FindObjectOfType only while none is
        /// cached; the result is still null if no GameApp exists.
        /// </summary>
        public static new GameApp Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameApp>();
                }
                return _instance;
            }
        }

        public GlobalData globalData;

        public ChannelType channelType;

        public PlayMode playMode = PlayMode.PVP;

        #region 系统函数

        /// <summary>
        /// 游戏对象初始化函数
        /// </summary>
        protected override void OnPreAppCreate()
        {
            Application.runInBackground = true;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 30;
            ThriftMessageHelper.RegisterMessage();
            //初始化管理类
            Singleton<TickTaskManager>.Instance.Intialize();
            Debuger.EnableLog = false;
            Debuger.EnableSave = true;
            Debuger.EnableStack = false;
            AppFacade.InitManager();
        }

        /// <summary>
        /// 游戏对象开始函数
        /// </summary>
        protected override void OnAppCreate()
        {
            Init();
        }
        #endregion

        #region 初始化
        Framework.BlockList _initList;
        private void Init()
        {
            //初始化资源路径
            GameConsts.IP = globalData.IP;
            GameConsts.ossSubPath = globalData.ossPath;
            // These GameConsts values are assigned before the init list is built and run, so they
            // are in place when its steps execute.
            GameConsts.IsLoadInStreamingAsset = globalData.isLoadConfigFromLocal;
            GameConsts.playMode = this.playMode;
            _initList = new Framework.BlockList();
            _initList.addNode(new ConfigConstructor());
            _initList.run(OnInitDone);
            AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.StartGame, new Dictionary<string, object>());
        }

        private void OnInitDone()
        {
            // The finished list is dropped; Init builds a new one each time it runs.
            _initList = null;

            //发送启动命令 
            AppFacade.SendNotification("Game.StartUp");

            //启动场景1
            Main.ChangeScene<LoginScene>();
        }
        #endregion

        #region 系统逻辑
        //游戏控制器
        private void Update()
        {
            Singleton<TickTaskManager>.Instance.Update();
            TimeTaskManager.Tick();
        }

        protected override void OnAppQuit()
        {
            // The network link is closed before the base class quit logic runs.
            Singleton<NetworkManager>.Instance.Disconnect();
            base.OnAppQuit();
        }
        #endregion
    }
}
