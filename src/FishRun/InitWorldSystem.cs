/*
 * Builds the world configuration once at initialization. It gathers values from many SystemConfig
 * rows and a few GameConfig rows, converts millisecond values to seconds and some hundredths to
 * whole units, and stores the result as the unique worldConfig on the game context.
 * GameController.InitBattle and WorldScaleSystem read it afterwards. CheckoutBornPos checks that
 * every born and resurgence position id points to a BornPosConfig and logs the first that does
 * not.
 */
using Entitas;
using UnityEngine;

namespace FishRun
{
    public class InitWorldSystem : IInitializeSystem
    {
        private readonly Contexts _contexts;
        private readonly Services _services;
        public InitWorldSystem(Contexts contexts, Services services)
        {
            _contexts = contexts;
            _services = services;
        }

        public void Initialize()
        {
            // An existing worldConfig is kept as is; setting the unique component twice would
            // throw.
            if (_contexts.game.hasWorldConfig)
                return;

            // Rows are addressed by fixed ids and fields by fixed indices, and each row is fetched
            // again for every field. Values multiplied by 0.001f turn milliseconds into seconds,
            // so a starUpdateTime of 1500 becomes 1.5; the adsorb radius and speed use 0.01f, so
            // 250 becomes 2.5. bornPosList, resurgencePosList, the fish factor lists,
            // initItemList, NPCCount, NPCBornPos and AddManaPercent take a whole row's Data.
            // isStartLevelOne is true for any nonzero value, and initMana and InitManaWhenNewbie
            // share row 20.
            var worldConfig = new WorldConfig
            {
                worldLeftX = Singleton<ConfigManager>.Instance.GetSystemConfigById(1).Data[0],
                worldLeftY = Singleton<ConfigManager>.Instance.GetSystemConfigById(1).Data[1],
                worldRightX = Singleton<ConfigManager>.Instance.GetSystemConfigById(1).Data[2],
                worldRightY = Singleton<ConfigManager>.Instance.GetSystemConfigById(1).Data[3],
                starUpdateTime = Singleton<ConfigManager>.Instance.GetSystemConfigById(2).Data[0] * 0.001f,
                starUpdateNum = Singleton<ConfigManager>.Instance.GetSystemConfigById(2).Data[1],
                starCount = Singleton<ConfigManager>.Instance.GetSystemConfigById(2).Data[2],
                startPower = Singleton<ConfigManager>.Instance.GetSystemConfigById(2).Data[3],
                bornPosList = Singleton<ConfigManager>.Instance.GetSystemConfigById(4).Data,
                resurgencePosList = Singleton<ConfigManager>.Instance.GetSystemConfigById(5).Data,
                arrestTime = Singleton<ConfigManager>.Instance.GetSystemConfigById(6).Data[0] * 0.001f,
                escapeProb = Singleton<ConfigManager>.Instance.GetSystemConfigById(6).Data[1],
                escapeTime = Singleton<ConfigManager>.Instance.GetSystemConfigById(6).Data[2] * 0.001f,
                foodOffsetX = Singleton<ConfigManager>.Instance.GetSystemConfigById(7).Data[0] * 0.001f,
                foodOffsetY = Singleton<ConfigManager>.Instance.GetSystemConfigById(7).Data[1] * 0.001f,
                escapeSpeed = Singleton<ConfigManager>.Instance.GetSystemConfigById(7).Data[2] * 0.001f,
                smallFishFactorList = Singleton<ConfigManager>.Instance.GetSystemConfigById(9).Data,
                bigFishFactorList = Singleton<ConfigManager>.Instance.GetSystemConfigById(10).Data,
                biteTailCD = Singleton<ConfigManager>.Instance.GetSystemConfigById(11).Data[0] * 0.001f,
                starAdsorbRadius = Singleton<ConfigManager>.Instance.GetSystemConfigById(8).Data[0] * 0.01f,
                starAdsorbSpeed = Singleton<ConfigManager>.Instance.GetSystemConfigById(8).Data[1] * 0.01f,
                GameTime = Singleton<ConfigManager>.Instance.GetSystemConfigById(12).Data[0],
                cancleDeform =  Singleton<ConfigManager>.Instance.GetSystemConfigById(14).Data[0],
                initItemList = Singleton<ConfigManager>.Instance.GetSystemConfigById(16).Data,
                NPCCount = Singleton<ConfigManager>.Instance.GetSystemConfigById(17).Data,
                NPCBornPos = Singleton<ConfigManager>.Instance.GetSystemConfigById(18).Data,
                isStartLevelOne = Singleton<ConfigManager>.Instance.GetSystemConfigById(19).Data[0] == 0 ? false : true,
                initMana = Singleton<ConfigManager>.Instance.GetSystemConfigById(20).Data[0],
                InitManaWhenNewbie= Singleton<ConfigManager>.Instance.GetSystemConfigById(20).Data[1],
                AddManaPercent = Singleton<ConfigManager>.Instance.GetSystemConfigById(15).Data
            };

            // dayTime gets a new list with each row 13 entry scaled from milliseconds to seconds:
            // [30000, 90000] becomes [30, 90]; an empty row leaves it empty.
            worldConfig.dayTime = new System.Collections.Generic.List<float>();
            var tempList = Singleton<ConfigManager>.Instance.GetSystemConfigById(13).Data;
            for (var i = 0; i < tempList.Count; i++)
            {
                worldConfig.dayTime.Add(tempList[i] * 0.001f);
            }

            // ParagraphAwardSocre gets row 21's entries copied one by one, with no scaling, into
            // its own list.
            worldConfig.ParagraphAwardSocre = new System.Collections.Generic.List<int>();
            var tempList1 = Singleton<ConfigManager>.Instance.GetSystemConfigById(21).Data;
            for (var i = 0; i < tempList1.Count; i++)
            {
                worldConfig.ParagraphAwardSocre.Add(tempList1[i]);
            }

            // From here the values come from the GameConfig table, rows 2 to 10, which is separate
            // from the SystemConfig rows above; its time fields are likewise scaled by 0.001f.
            worldConfig.cameraOffsetX = Singleton<ConfigManager>.Instance.GetGameConfigById(2).Data[0];
            worldConfig.cameraOffsetY = Singleton<ConfigManager>.Instance.GetGameConfigById(2).Data[1];
            worldConfig.cameraAngle = Singleton<ConfigManager>.Instance.GetGameConfigById(2).Data[2];

            worldConfig.worldSizeX = Singleton<ConfigManager>.Instance.GetGameConfigById(3).Data[0];
            worldConfig.worldSizeY = Singleton<ConfigManager>.Instance.GetGameConfigById(3).Data[1];

            worldConfig.trapRestoreTime = Singleton<ConfigManager>.Instance.GetGameConfigById(4).Data[0] * 0.001f;

            worldConfig.creepRespawnTime = Singleton<ConfigManager>.Instance.GetGameConfigById(5).Data[0] * 0.001f;
            worldConfig.creepRespawnCount = Singleton<ConfigManager>.Instance.GetGameConfigById(5).Data[1];

            worldConfig.playerRespawnTime = Singleton<ConfigManager>.Instance.GetGameConfigById(6).Data[0] * 0.001f;

            worldConfig.playerSpeed = Singleton<ConfigManager>.Instance.GetGameConfigById(7).Data[0];
            worldConfig.playerRotateSpeed = Singleton<ConfigManager>.Instance.GetGameConfigById(7).Data[1];

            worldConfig.massInit = Singleton<ConfigManager>.Instance.GetGameConfigById(8).Data[0];
            worldConfig.massReduce = Singleton<ConfigManager>.Instance.GetGameConfigById(8).Data[1];

            worldConfig.initScore = Singleton<ConfigManager>.Instance.GetGameConfigById(9).Data[0];
            worldConfig.awardScore = Singleton<ConfigManager>.Instance.GetGameConfigById(9).Data[1];
            worldConfig.killCatScore = Singleton<ConfigManager>.Instance.GetGameConfigById(9).Data[2];
            worldConfig.deadScore = Singleton<ConfigManager>.Instance.GetGameConfigById(9).Data[3];

            worldConfig.creepSpeed1 = Singleton<ConfigManager>.Instance.GetGameConfigById(10).Data[0];
            worldConfig.creepSpeed2 = Singleton<ConfigManager>.Instance.GetGameConfigById(10).Data[1];
            worldConfig.creepSpeedChangeTime = Singleton<ConfigManager>.Instance.GetGameConfigById(10).Data[2] * 0.001f;
            worldConfig.creepRotateSpeed = Singleton<ConfigManager>.Instance.GetGameConfigById(10).Data[3];

            // Written through Contexts.sharedInstance while the guard read _contexts; these agree
            // whenever the injected contexts are the shared instance.
            Contexts.sharedInstance.game.SetWorldConfig(worldConfig);
        }

        /// <summary>
        /// Checks the two spawn id lists against the BornPosConfig table and logs the first problem
        /// found; it returns nothing and changes nothing.
        /// </summary>
        private void CheckoutBornPos(WorldConfig worldConfig)
        {
            var bornPos = worldConfig.bornPosList;
            // A null or empty born list stops the check before the resurgence list is looked at.
            if (bornPos == null || bornPos.Count <= 0)
            {
                Debug.LogError("ERROR: born pos Error!");
                return;
            }

            for (var i = 0; i < bornPos.Count; i++)
            {
                // Stops at the first id with no BornPosConfig, so later ids and the whole
                // resurgence list go unchecked in that case.
                if (Singleton<ConfigManager>.Instance.GetBornPosConfigById(bornPos[i]) == null)
                {
                    Debug.LogError("ERROR: born pos Error, count find BornPosConfig!");
                    return;
                }
            }

            var resurgencePos = worldConfig.resurgencePosList;
            // Same null-or-empty rule for the resurgence list.
            if (resurgencePos == null || resurgencePos.Count <= 0)
            {
                UnityEngine.Debug.LogError("ERROR: Resurgence pos Error!");
                return;
            }

            for (var i = 0; i < resurgencePos.Count; i++)
            {
                // Resurgence ids are validated against the same BornPosConfig table as born ids.
                if (Singleton<ConfigManager>.Instance.GetBornPosConfigById(resurgencePos[i]) == null)
                {
                    Debug.LogError("ERROR: Resurgence pos Error ,count find BornPosConfig!");
                    return;
                }
            }
        }
    }
}
