/*
 * Runs a battle's entity systems inside Unity. LoadResource builds the shared Contexts, the
 * services and two system groups, spawns one player per battle player and reports that loading is
 * done. After that, Unity's Update drives the render systems every frame and LogicUpdate drives
 * the logic systems per call, each as Execute then Cleanup. InitSeek seeds randomness and starts
 * lockstep, StartGame hands over to the lockstep controller, and Clear tears everything down so a
 * new LoadResource starts fresh. It also keeps one root Transform per layer for entity views and
 * clamps positions to the map size.
 */
using Config;
using Entitas;
using Entitas.Unity;
using FlatBuffers ;
using FlatBuffers . FishBattle ;
using Framework ;
using Framework.Audio;
using FishRun ;
using Framework . DataTable ;
using LitJson;
using LockStep;
using OSS;
using System;
using System . Collections;
using System . Collections . Generic ;
using UnityEngine ;
using Random = System . Random ;

namespace FishRun
{
    public class GameController: SingletonMono<GameController>
    {
        /// <summary>
        /// 道具统计
        /// </summary>
        public Dictionary<int, int> ItemCount = new Dictionary<int, int>();

        public int creepCountNum = 0;
        /// <summary>
        /// 吃奶酪数
        /// </summary>
        public int cheeseCount = 0;
        /// <summary>
        /// 幸运星数
        /// </summary>
        public int creepCount = 0;

        public int Creep1Count = 0;
        public int Creep2Count = 0;
        public int Creep3Count = 0;

        public bool IsNewBite = false;

        /// <summary>
        /// These four are assigned only in InitSystem; Clear and GetBattleSetting use them and so
        /// need LoadResource to have run first.
        /// </summary>
        private Contexts _contexts;
        private GameContext _game;
        private Services _services;
        private LogicUpdateSystems _logicUpdateSystems;
        /// <summary>
        /// Maps each layer except Default to its root Transform; rebuilt by InitEntityParent.
        /// </summary>
        private Dictionary<EnumLayer, Transform> _entityParent = new Dictionary<EnumLayer, Transform>();
        //渲染 每帧
        private UpdateSystems _updateSystems;

        private MapStruct _mapStruct = null;


        public bool IsFirstLang = true;
        public bool IsFirstBaoZi = true;
        public bool IsFirstShiZi = true;

        public GameController()
        {
        }


        private void Update()
        {
            // Null before InitSystem and after Clear, so render systems only run inside a loaded
            // battle.
            if (_updateSystems != null)
            {
                _updateSystems.Execute();
                _updateSystems.Cleanup();
            }
        }

        /// <summary>
        /// Reactive systems are deactivated and their collected entities dropped before TearDown
        /// and the context reset, so none of them reacts to entities removed by Reset. Nulling
        /// sharedInstance makes the next InitSystem build new Contexts with fresh entity indices.
        /// Calling Clear before LoadResource throws, since the system fields are still null.
        /// </summary>
        public void Clear()
        {
            _logicUpdateSystems.DeactivateReactiveSystems();
            _logicUpdateSystems.ClearReactiveSystems();
            _logicUpdateSystems.TearDown();
            _logicUpdateSystems = null;

            _updateSystems.DeactivateReactiveSystems();
            _updateSystems.ClearReactiveSystems();
            _updateSystems.TearDown();
            _updateSystems = null;

            _contexts.Reset();
            Contexts.sharedInstance = null;

            cheeseCount = 0;
            creepCount = 0;
            Creep1Count = 0;
            Creep2Count = 0;
            Creep3Count = 0;
            ItemCount.Clear();

            ResourcesMgr.ReleasePools();
            LockStepManager.Instance.Clear();
        }

        /// <summary>
        /// Seeds RandomHelper, from which InitBattle draws spawn slots, then starts lockstep.
        /// </summary>
        public void InitSeek(int seed)
        {
            Debug.Log(" seed = " + seed);
            RandomHelper.InitSeed(seed);
            LockStepManager.Instance.LockStepStart();
        }
        /// <summary>
        /// Stops lockstep and the local server but leaves systems and contexts in place; Clear is
        /// what releases those.
        /// </summary>
        public void GameOver()
        {
            Services.Instance.CreatorService.randomBoy = 4;
            LockStepManager.Instance.Clear();
            GameConsts.IsLocal = false;
            Framework . Network . NetworkManager . Instance . DestroyLocalServer ( ) ;
        }

        /// <summary>
        /// Services get the contexts before the system groups are built, since LogicUpdateSystems
        /// takes them; layer roots exist before either Initialize call.
        /// </summary>
        private void InitSystem()
        {
            _contexts = Contexts.sharedInstance;
            _game = _contexts.game;

            _services = Services.Instance;
            _services.Init(_contexts);

            _logicUpdateSystems = new LogicUpdateSystems(_contexts, _services);
            _updateSystems = new UpdateSystems(_contexts);

            InitEntityParent();

            _logicUpdateSystems.Initialize();
            _updateSystems.Initialize();
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        public void LoadResource()
        {
            // InitBattle reads game.worldConfig, so InitSystem has to run first for the initialize
            // systems to have set it.
            InitSystem();
            InitBattle();
            ResourceLoaded();
            SetFogEnable();
        }

        private void ResourceLoaded()
        {
            AppFacade.SendNotification("Battle.SubmitResourceLoaded");
        }

        void InitCachedRes()
        {
            var _fishConfigTable = ConfigManager.Instance.TryGetConfig<FishConfigTable>();
            foreach (var config in _fishConfigTable.Table.Values)
            {
                ResourcesMgr.Instance.CachedPools<GameObject>("Prefabs/" + config.Model, false);
            }
        }

        private void InitBattle()
        {
            BattleProxy battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
            var config = Contexts.sharedInstance.game.worldConfig.value;
            var tempPosList = config.bornPosList;
            List<int> posList = new List<int>();
            // Spawn slots are drawn without repeats, and the list is refilled once used up: with
            // bornPosList [1, 2, 3] and five players, the first three get distinct slots, then the
            // list refills and the last two take two different slots of the three.
            foreach (KeyValuePair<int, BattlePlayer> item in battleProxy.AllPlayer)
            {
                if (posList.Count <= 0)
                    posList.AddRange(tempPosList);
                int index = RandomHelper.Range(0, posList.Count);
                Vector3 pos = Services.Instance.CreatorService.GetPlayerBornPos(posList[index]);
                
                // Newbie mode puts every player at the origin, overriding the drawn slot; the slot
                // is still removed from the list.
                if(Singleton<NewBieController>.Instance.IsInNewbieProcess())
                {
                    pos = new Vector3(0, 0, 0);
                }
                
                // z is fixed at 170 for every player, the same depth WorldScaleSystem draws its
                // bounds at.
                pos.z = 170.0f;
                posList.RemoveAt(index);
                Services.Instance.CreatorService.CreatePlayer(item.Value, pos);
            }
            var battlegame = Contexts.sharedInstance.game;
            battlegame.SetCamera(Camera.main); 
        }

        public void StartGame()
        {
            var scene = Main.currentScene as BattleScene;
            if (scene != null) scene.RemoveLodding = true;
            LockStepController.Instance.StartGame();
        }

        public void LogicUpdate(int frame)
        {
            _logicUpdateSystems.Execute();
            _logicUpdateSystems.Cleanup();
        }

        void InitEntityParent()
        {
            // Clearing first lets a second LoadResource rebuild the roots without duplicate keys;
            // the ContainsKey check covers enum members that share a value, which GetValues lists
            // twice.
            _entityParent.Clear();
            foreach (EnumLayer enumLayer in Enum.GetValues(typeof(EnumLayer)))
            {
                if (_entityParent.ContainsKey(enumLayer)) continue;
                // Default gets no root; GetParent gives null for it, which is the scene root.
                if (enumLayer == EnumLayer.Default) continue;
                var go = new GameObject(enumLayer.ToString());
                _entityParent.Add(enumLayer, go.transform);
            }
        }

        /// <summary>
        /// 获取entity父节点
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public Transform GetParent(GameEntity entity)
        {
            // An entity without a Layer is treated as Default, which has no root, so it gets null.
            if (entity.hasLayer)
            {
                return GetParent(entity.layer.value);
            }
            return GetParent(EnumLayer.Default);
        }

        /// <summary>
        /// 获取Layer节点
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public Transform GetParent(EnumLayer layer = EnumLayer.Default)
        {
            if (_entityParent.ContainsKey(layer))
            {
                return _entityParent[layer];
            }
            return null;
        }

        public MapStruct mapStruct 
        {
            get
            {
                if (_mapStruct == null)
                {
                    // A null result is not cached, so the lookup repeats on each access until it
                    // succeeds.
                    _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
                }
                return _mapStruct;
            }
        }
        public Vector3 LimitPosInWorld(Vector3 origin)
        {
            if (mapStruct == null)
            {
                return origin;
            }
            // Clamps x to plus or minus half of sceneL and z to plus or minus half of sceneW,
            // leaving y alone: with sceneL 100, x 70 becomes 50 and x -80 becomes -50.
            origin.x = Mathf.Clamp(origin.x, -mapStruct.sceneL * 0.5f, mapStruct.sceneL * 0.5f);
            origin.z = Mathf.Clamp(origin.z, -mapStruct.sceneW * 0.5f, mapStruct.sceneW * 0.5f);
            return origin;
        }

        public BattleSetting GetBattleSetting()
        {
            // Needs the unique battleConfig set by InitBattleSettingSystem.
            return _contexts.game.battleConfig.value;
        }

        public void SetFogEnable()
        {
            // One quality flag toggles both the main camera's Fog component, when present, and the
            // global RenderSettings fog.
            var appEnable = Singleton<GameSetting>.Instance.GameQuality;
            var camera = Camera.main;
            Fog fog = camera.GetComponent<Fog>();
            if (fog != null)
            {
                fog.enabled = appEnable;
            }
            RenderSettings.fog = appEnable;
        }
    }
}
