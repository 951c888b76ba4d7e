/*
 * Spawns the battle's game entities: players with their controlled character, items, creeps,
 * cheese and traps. Each one is made through CreateGameEntity, so it gets the next id from a
 * static counter. Random spots come from GetRandomPos, which samples the whole world rectangle
 * until SetNoClickRects has stored rectangles and then samples inside one of those. Creep creation
 * updates per-type counters and first-arrival sound flags on GameController. The parameterless
 * CreateCreep compares those counters with per-round quotas from the data tables to choose which
 * creep type to spawn next.
 */
using Entitas;
using UnityEngine;
using FishRun;
using System.Collections.Generic;
using Config;

namespace FishRun
{
    public class CreatorService : Service
    {
        /// <summary>
        /// Next id to hand out. It is static, so every instance shares it, and this class never
        /// resets it.
        /// </summary>
        public static int id = 1;

        private readonly StatusContext _statusContext;

        private readonly GameContext _game;

        private DPlayerStruct _playerStruct;

        private MapStruct _mapStruct;

        private BattleSetting _battleSetting;

        /// <summary>
        /// Each entry is a rectangle stored as (minX, minZ, maxX, maxZ) after SetNoClickRects
        /// orders its corners. Entries are only ever appended.
        /// </summary>
        private List<Vector4> NoClickRect = new List<Vector4>();

        public int randomBoy = 4;

        /// <summary>
        /// Reads the map and player rows with ID "1" once and caches them for the creep spawning
        /// code below.
        /// </summary>
        public CreatorService(Contexts contexts) : base(contexts)
        {
            _game = contexts.game;
            _statusContext = contexts.status;

            _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
            _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        }

        /// <summary>
        /// Post-increment: the call returns the current value and then advances it, so the first id
        /// is 1, the next 2, and so on.
        /// </summary>
        public static int GenId()
        {
            return id++;
        }

        /// <summary>
        /// Reads the battle config from the game context on first access and keeps that reference,
        /// so a later replaced battleConfig component is not seen here.
        /// </summary>
        private BattleSetting battleSetting
        {
            get
            {
                if (_battleSetting == null)
                {
                    _battleSetting = _game.battleConfig.value;
                }
                return _battleSetting;
            }
        }

        #region 对外

        /// <summary>
        /// Builds the player entity and its character and links them both ways: the player gets
        /// controlledCharacter and the character gets owner. The player entity also becomes the
        /// context's local player when IsLocal is set.
        /// </summary>
        public GameEntity CreatePlayer(BattlePlayer player, Vector3 pos)
        {
            GameEntity e = CreateGameEntity();
            e.isPlayer = true;
            e.isLocal = player.IsLocal;
            if (player.IsLocal)
            {
                _contexts.game.SetLocalPlayer(e);
            }

            e.AddPlayerId(player.Id);
            e.AddPlayerName(player.PlayerName);
            e.AddPlayerConfigID(player.PlayerConfigId);
            // The character always uses player table row "1", not player.PlayerConfigId.
            DPlayerStruct playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");

            //Hero
            var character = CreateCharacter(pos, playerStruct);
            e.AddControlledCharacter(character);
            character.AddOwner(e);
            return e;
        }

        /// <summary>
        /// Sets a character's starting movement, size and resource components from a player table
        /// row. It reads angSpeed, priSpeed, priEnergy as mana and priQuality as mass.
        /// </summary>
        public GameEntity CreateCharacter(Vector3 pos, DPlayerStruct config)
        {
            GameEntity e = CreateGameEntity();
            e.isCharacter = true;
            e.AddAsset("Players/xiaonanhai");
            e.AddMoveDir(Vector3.zero);
            e.AddFacing(Vector2.right);
            e.AddAngle(config.angSpeed);
            e.AddSpeed(config.priSpeed);
            // Position comes from GetRandomPos, not from the pos argument.
            e.AddPosition(GetRandomPos());
            e.AddRotation(Quaternion.LookRotation(Vector3.right));
            // The model's height goes on x and its width on z, and y stays 1.
            e.AddScale(new Vector3(config.modelH, 1f, config.modelW));
            e.AddLayer(EnumLayer.Character);
            e.AddMana(config.priEnergy);
            e.AddMass(config.priQuality);
            // Starts with an empty buff map keyed by BuffType, so it holds at most one entity per
            // buff type.
            e.AddBuffContainer(new Dictionary<BuffType, GameEntity>());
            e.AddAnimation(AnimatorMotionType.Run);
            // A ratio of 1 means turbo costs exactly the map's TurboConsumeMana. SpellService
            // multiplies the cost by this value.
            e.AddTurboConsumeManaRadio(1);
            // The axe starts off. GameRoundSystem turns it on from round 1 onward.
            e.AddAxe(false);
            return e;
        }

        /// <summary>
        /// Each item gets its own random position. A count of zero or less creates nothing.
        /// </summary>
        public void CreateItems(ItemStruct config, int count)
        {
            for (var i = 0; i < count; ++i)
            {
                CreateItem(config);
            }
        }

        /// <summary>
        /// 随机位置
        /// </summary>
        /// <param name="itemConfig"></param>
        public void CreateItem(ItemStruct itemConfig)
        {
            Vector3 pos = GetRandomPos();
            CreateItem(pos, itemConfig);
        }

        public GameEntity CreateItem(Vector3 pos, ItemStruct itemConfig)
        {
            GameEntity e = CreateGameEntity();
            e.isItem = true;
            e.AddAsset(itemConfig.ModelName);
            e.AddPosition(pos);
            e.AddRotation(Quaternion.identity);
            e.AddItemConfig(itemConfig);
            e.AddLayer(EnumLayer.Item);
            return e;
        }



        /// <summary>
        /// Places the creep at the born position from the config table. The overload it reaches
        /// looks up the NPC row by its level parameter, which defaults to 1.
        /// </summary>
        public GameEntity CreateCreep(int bornID, int configID)
        {
            //用配置表
            return CreateCreep(GetPlayerBornPos(bornID), configID);
        }

        /// <summary>
        /// Counts every creep spawned through this method, whatever type it turns out to be.
        /// </summary>
        public GameEntity CreateCreep()
        {
            SingletonMono<GameController>.Instance.creepCount++;
            // Half the map's length and width give the edge coordinates, for example sceneL 100
            // gives x edges at ±50.
            float x = (_mapStruct.sceneL / 2f);
            float z = (_mapStruct.sceneW / 2f);

            int borderType = RandomHelper.Range(0, 2);
            int posType = RandomHelper.Range(0, 2);  //0负 1整


            // borderType 0 puts the creep on an x edge (x = ±half length, z random along it). Any
            // other value puts it on a z edge (z = ±half width, x random).
            bool isXBorder = (borderType == 0) ? true : false;
            // Mathf.Pow(-1, posType) turns posType 0 into +1 and posType 1 into -1.
            float xSign = Mathf.Pow(-1, posType);
            float posX = isXBorder ? xSign * x : RandomHelper.Range(-x, x);
            float posZ = isXBorder ? RandomHelper.Range(-z, z) : xSign * z;

            Vector3 pos = new Vector3(posX, 0, posZ);

            NpcStruct npc1 = AppFacade.DManager.DDataTableManager.GetNpcStructByID(1);
            NpcStruct npc2 = AppFacade.DManager.DDataTableManager.GetNpcStructByID(2);
            NpcStruct npc3 = AppFacade.DManager.DDataTableManager.GetNpcStructByID(3);

            // The round index selects the entry in each NPC's countList, so it must be a valid
            // index into all three lists.
            int roundIndex = _statusContext.gameTimeIndex.value;

            BattleProxy _battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
            // Scale factor read from time table key 602 at index (player count − 1), so it follows
            // how many players are in the battle.
            float playcountRate = AppFacade.DManager.DDataTableManager.GetTime(602, (_battleProxy.AllPlayer.Count - 1));

            // The cast truncates toward zero: a count of 5 with rate 1.5 gives 7.5, which becomes
            // 7.
            int npc1count = (int)(npc1.countList[roundIndex] * playcountRate);
            int npc2count = (int)(npc2.countList[roundIndex] * playcountRate);
            int npc3count = (int)(npc3.countList[roundIndex] * playcountRate);

            // The type 3 quota is filled first, then type 2, and type 1 is the fallback with no
            // cap here. For example, with type 3 at 2 of 2 and type 2 at 1 of 3, the next creep is
            // type 2.
            if (SingletonMono<FishRun.GameController>.Instance.Creep3Count < npc3count)
            {
                return CreateCreep(pos, 0, 3);
            }
            else if (SingletonMono<FishRun.GameController>.Instance.Creep2Count < npc2count)
            {
                return CreateCreep(pos, 0, 2);
            }
            else
            {
                return CreateCreep(pos, 0, 1);
            }
        }

        /// <summary>
        /// Looks up the NPC row whose ID equals level, so levels 1 to 3 pick the three creep types
        /// handled below.
        /// </summary>
        public GameEntity CreateCreep(Vector3 pos, int configID, int level = 1)
        {
            return CreateCreep(pos, AppFacade.DManager.DDataTableManager.GetNpcStructByID(level));
        }

        /// <summary>
        /// npcID 1 and 2 get their own prefab and counter, and any other ID is treated as the third
        /// type. The first creep of a type plays its arrival sound and clears that type's flag.
        /// GameRoundSystem sets the flags again on each nonzero round change.
        /// </summary>
        public GameEntity CreateCreep(Vector3 pos, NpcStruct config)
        {
            GameEntity e = CreateGameEntity();
            e.isCreep = true;
            if (config.npcID == 1)
            {
                e.AddAsset("NPC/Lang");
                SingletonMono<GameController>.Instance.Creep1Count++;
                if (SingletonMono<GameController>.Instance.IsFirstLang)
                {
                    MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_systemwolfcoming);
                    SingletonMono<GameController>.Instance.IsFirstLang = false;
                }
            }
            else if (config.npcID == 2)
            {
                e.AddAsset("NPC/LeiBao");
                SingletonMono<GameController>.Instance.Creep2Count++;
                if (SingletonMono<GameController>.Instance.IsFirstBaoZi)
                {
                    MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_systemcheetahcoming);
                    SingletonMono<GameController>.Instance.IsFirstBaoZi = false;
                }
            }
            else
            {
                e.AddAsset("NPC/Shizi");
                SingletonMono<GameController>.Instance.Creep3Count++;
                if (SingletonMono<GameController>.Instance.IsFirstShiZi)
                {
                    MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_systemlioncoming);
                    SingletonMono<GameController>.Instance.IsFirstShiZi = false;
                }
            }

            e.AddLayer(EnumLayer.Creep);
            e.AddPosition(pos);
            e.AddRotation(Quaternion.identity);
            e.AddFacing(Vector2.right);
            // Starting speed is the first entry of priSpeedList.
            e.AddSpeed(config.priSpeedList[0]);
            e.AddScale(Vector3.one);
            e.AddMoveDir(Vector3.zero);
            e.AddConterID(0);
            e.AddMana(config.priEnergy);
            e.AddRunawayTime(0);
            e.AddRunawayStopTime(0);
            e.AddCreepStruct(config);
            e.AddTarget(null);
            e.AddConterMana(0);
            CreepAIParam param = new CreepAIParam();
            param.status = CreepAIStatus.Normal;
            e.AddCreepAI(param);
            // Level mirrors npcID. ViewService uses level 3 to size the vision circle.
            e.AddLevel(config.npcID);
            e.AddCreepStatus(CreepStatus.None);
            e.AddAnimation(AnimatorMotionType.Run);
            e.AddDelayToClear(0);
            e.AddTime(-1);
            return e;
        }

        public void CreateCheeses(int count)
        {
            for (var i = 0; i < count; ++i)
            {
                // Each cheese gets its own random position. A count of zero or less creates
                // nothing.
                Vector3 yogurtPos = GetRandomPos();
                GameEntity yogurt = CreateCheese(yogurtPos);
            }
        }

        public GameEntity CreateCheese(Vector3 pos)
        {
            GameEntity e = CreateGameEntity();
            e.isCheese = true;
            e.AddAsset("Assets/Cheese");
            e.AddPosition(pos);
            e.AddRotation(Quaternion.identity);
            e.AddLayer(EnumLayer.Cheese);
            // Lifetime is time table key 203 at the current game time index, rounded to the
            // nearest integer and stored as DelayToClear.
            int maxShowTime = Mathf.RoundToInt(AppFacade.DManager.DDataTableManager.GetTime(203, _statusContext.gameTimeIndex.value));
            e.AddDelayToClear(maxShowTime);
            return e;
        }

        public GameEntity CreateTrap(Vector3 pos)
        {
            GameEntity e = CreateGameEntity();
            e.isTrap = true;
            e.AddPosition(pos);
            e.AddRotation(Quaternion.identity);
            e.AddLayer(EnumLayer.Trap);
            e.AddAsset("Assets/Trap");
            // -1 means no target. ViewService treats only targetId > 0 as a trap that has one.
            e.AddTargetId(-1);
            e.AddTrapStatus(Cactus.TrapStatus.Active);
            return e;
        }

        /// <summary>
        /// Uses Contexts.sharedInstance rather than the contexts passed to the constructor. Every
        /// entity gets an Id component from GenId here.
        /// </summary>
        public GameEntity CreateGameEntity()
        {
            GameEntity e = Contexts.sharedInstance.game.CreateEntity();
            e.AddId(GenId());
            return e;
        }

        /// <summary>
        /// The rectangle is chosen by index with equal odds, whatever its area. For example, a
        /// stored (-5, -3, 5, 3) yields x in [-5, 5] and z in [-3, 3]. y is always 0.
        /// </summary>
        public Vector3 GetRandomPos()
        {
            if (NoClickRect.Count <= 0)
            {
                WorldConfig worldConfig = Contexts.sharedInstance.game.worldConfig.value;
                // worldSizeY is used for the z range, because spawn points lie on the XZ plane.
                float halfWidth = _game.worldConfig.value.worldSizeX / 2.0f;
                float halfHight = _game.worldConfig.value.worldSizeY / 2.0f;

                float posX = RandomHelper.Range(-halfWidth, halfWidth);
                float posZ = RandomHelper.Range(-halfHight, halfHight);
                return new Vector3(posX, 0, posZ);
            }
            else
            {
                int rectIndex = RandomHelper.Range(0, NoClickRect.Count);

                float posX = RandomHelper.Range(NoClickRect[rectIndex].x, NoClickRect[rectIndex].z);
                float posZ = RandomHelper.Range(NoClickRect[rectIndex].y, NoClickRect[rectIndex].w);
                return new Vector3(posX, 0, posZ);
            }

        }

        /// <summary>
        /// Offsets are added to x and y, not z, and the result is clamped by
        /// GameController.LimitPosInWorld.
        /// </summary>
        public Vector3 GetRandomPos(Vector3 origin, float offsetX, float offsetY)
        {
            WorldConfig worldConfig = Contexts.sharedInstance.game.worldConfig.value;
            float xOffset = RandomHelper.Range(-offsetX, offsetX);
            float yOffset = RandomHelper.Range(-offsetY, offsetY);
            Vector3 pos = new Vector3(xOffset, yOffset, 0) + origin;
            pos = SingletonMono<GameController>.Instance.LimitPosInWorld(pos); //不能出界
            return pos;
        }


        public Vector3 GetPlayerRespawnPos()
        {
            WorldConfig worldConfig = Contexts.sharedInstance.game.worldConfig.value;
            List<int> resurgencePos = worldConfig.resurgencePosList;
            // An empty resurgencePosList makes the list lookup throw.
            int index = RandomHelper.Range(0, resurgencePos.Count);
            return GetPlayerBornPos(resurgencePos[index]);
        }
        /// <summary>
        /// Scales the table's X and Y by 0.01, so 250 becomes 2.5, and puts them on x and y with z
        /// at 0. A missing config entry gives the origin.
        /// </summary>
        public Vector3 GetPlayerBornPos(int index)
        {
            //配置表获得位置
            Config.BornPosConfig bornPosConfig = Singleton<ConfigManager>.Instance.GetBornPosConfigById(index);
            Vector3 bornPos = Vector3.zero;
            if (bornPosConfig != null)
            {
                bornPos.x = bornPosConfig.X * 0.01f;
                bornPos.y = bornPosConfig.Y * 0.01f;
            }
            return bornPos;
        }

        /// <summary>
        /// Appends to any rectangles already stored, so repeated calls accumulate. Corners are
        /// ordered per axis: (4, 2, -4, -2) is stored as (-4, -2, 4, 2).
        /// </summary>
        public void SetNoClickRects(List<Vector4> rects)
        {
            for (int i = 0; i < rects.Count; ++i)
            {
                NoClickRect.Add(new Vector4(Mathf.Min(rects[i].x, rects[i].z), Mathf.Min(rects[i].y, rects[i].w), Mathf.Max(rects[i].x, rects[i].z), Mathf.Max(rects[i].y, rects[i].w)));
            }
        }

        #endregion
    }
}
