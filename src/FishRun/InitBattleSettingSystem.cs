/*
 * Builds the battle tuning values once, when its system group initializes. It reads battle config
 * row 1, unpacks its numeric lists position by position into a BattleSetting, and stores that as
 * the unique battleConfig on the game context, where GameController.GetBattleSetting reads it. If
 * the context already holds a battleConfig, or the row is missing, nothing is written.
 */
using Entitas;
using Config;
namespace FishRun
{
    /// <summary>
    /// Only an initialize system: it does its work once and has no per-frame step.
    /// </summary>
    public class InitBattleSettingSystem : IInitializeSystem
    {
        private readonly Contexts _contexts;
        private readonly Services _services;
        public InitBattleSettingSystem(Contexts contexts, Services services)
        {
            _contexts = contexts;
            _services = services;
        }

        public void Initialize()
        {
            // Skipping when the setting exists keeps a second Initialize from calling
            // SetBattleConfig again, since setting a unique component that already exists throws
            // in Entitas.
            if (_contexts.game.hasBattleConfig)
                return;
            // Only row 1 is used; its fields are indexed value lists read below.
            BattleConfig command = Singleton<ConfigManager>.Instance.GetBattleConfigByID(1);
            if (command == null)
            {
                // A missing row only logs an error and leaves battleConfig unset, so anything
                // reading it later finds nothing.
                UnityEngine.Debug.LogError("Read Player Config Error");
                return;
            }
            // Each field is taken from a fixed index, so the config lists must keep this order and
            // at least these lengths: PlayerVolume 5, PlayerAngularAcceleration 4, PlayerSpeed 5,
            // PlayerMass 7, PlayerAngular 3, MassTranslante 5, Mana 3, TurboConsume 5, Turbo 3,
            // CameraDist 2, PlayerAcceleration 5, Debility 5, Bite 5, Digestion 9, OtherSetting 1,
            // LoseControl 11; a shorter list throws here. BiteMaxAngle, BiteMinAngle and
            // HPInPerGrid are cast to int, and Digestion[1] and [2] become flags that are true
            // only above zero, so 0 and -1 both give false.
            BattleSetting battleSetting = new BattleSetting
            {
                PlayerMinVolume = (float)command.PlayerVolume[0],
                PlayerMaxVolume = (float)command.PlayerVolume[1],
                PlayerVolumeDefeatMight = (float)command.PlayerVolume[2],
                PlayerVolumeBeginLossMight = (float)command.PlayerVolume[3],
                PlayerVolumeBeginAddMight = (float)command.PlayerVolume[4],
                PlayerMinAngularAcceleration = (float)command.PlayerAngularAcceleration[0],
                PlayerMaxAngularAcceleration = (float)command.PlayerAngularAcceleration[1],
                PlayerDefeatMightAngularAcceleration = (float)command.PlayerAngularAcceleration[2],
                PlayerMightAngularAcceleration = (float)command.PlayerAngularAcceleration[3],
                PlayerMinSpeed = (float)command.PlayerSpeed[0],
                PlayerMaxSpeed = (float)command.PlayerSpeed[1],
                PlayerDefeatMightSpeed = (float)command.PlayerSpeed[2],
                PlayerMightSpeed = (float)command.PlayerSpeed[3],
                PlayerBreakSpeed = (float)command.PlayerSpeed[4],
                PlayerInitMass = (float)command.PlayerMass[0],
                PlayerMassBeginLossMight = (float)command.PlayerMass[1],
                PlayerMassBeginAddMight = (float)command.PlayerMass[2],
                PlayerMinMass = (float)command.PlayerMass[3],
                PlayerMaxMass = (float)command.PlayerMass[4],
                PlayerMassLossFactor = (float)command.PlayerMass[5],
                PlayerMassAddFactor = (float)command.PlayerMass[6],

                playerMinTurnRate = (float)command.PlayerAngular[0],
                PlayerMaxTurnRate = (float)command.PlayerAngular[1],
                PlayerMinSpeedFactor = (float)command.PlayerAngular[2],
                PlayerMassTranslateFactorX = (float)command.MassTranslante[0],
                PlayerMassTranslateFactorY = (float)command.MassTranslante[1],
                PlayerMassTranslateFactorHead = (float)command.MassTranslante[2],
                PlayerMassTranslateFactorBody = (float)command.MassTranslante[3],
                PlayerMassTranslateFactorTail = (float)command.MassTranslante[4],

                PlayerMaxMana = (float)command.Mana[0],
                PlayerInitMana = (float)command.Mana[1],
                RecoverMana = (float)command.Mana[2],

                ManaMinConsume = (float)command.TurboConsume[0],
                ManaMaxConsume = (float)command.TurboConsume[1],
                ManaConsumeBeginSubMight = (float)command.TurboConsume[2],
                ManaConsumeBeginAddMight = (float)command.TurboConsume[3],
                ManaConsumeFactor = (float)command.TurboConsume[4],
                TurboDuration = (float)command.Turbo[0],
                TurboCD = (float)command.Turbo[1],
                AttackTime = (float)command.Turbo[2],

                CameraMinHieght = (float)command.CameraDist[0],
                CameraMaxHieght = (float)command.CameraDist[1],
                PlayerMinAcceleration = (float)command.PlayerAcceleration[0],
                PlayerMaxAcceleration = (float)command.PlayerAcceleration[1],
                PlayerDefeatMightAcceleration = (float)command.PlayerAcceleration[2],
                PlayerMightAcceleration = (float)command.PlayerAcceleration[3],
                PlayerBreakAcceleration = (float)command.PlayerAcceleration[4],

                DebilityThreshold = (float)command.Debility[0],
                DebilityDuration = (float)command.Debility[1],
                DebilityRecoverMana = (float)command.Debility[2],
                DebilitySpeed = (float)command.Debility[3],
                DebilityTurnRate = (float)command.Debility[4],

                BiteCD = (float)command.Bite[0],
                BiteHeal = (float)command.Bite[1],
                BiteMaxAngle = (int)command.Bite[2],
                BiteMinAngle = (int)command.Bite[3],
                BiteSpeed = (float)command.Bite[4],
                DigestionSpeedFilter = (float)command.Digestion[0],
                IsCanTurnOnDigestion = command.Digestion[1] > 0,
                IsCanAttackOnDigestion = command.Digestion[2] > 0,
                HPBonusOnDigestion = (float)command.Digestion[3],
                TBaseOnDigestion = (float)command.Digestion[4],
                TMaxOnDigestion = (float)command.Digestion[5],
                TMinOnDigestion = (float)command.Digestion[6],
                NOnDigestion = (float)command.Digestion[7],
                AttackAdditionOnDigestion = (float)command.Digestion[8],

                HPInPerGrid = (int)command.OtherSetting[0],

                LostControlTime1 = (float)command.LoseControl[0],
                LostControlTime2 = (float)command.LoseControl[1],
                LostControlTime3 = (float)command.LoseControl[2],
                LostControl_K = (float)command.LoseControl[3],
                LostCOntrolMinSpeed1 = (float)command.LoseControl[4],
                LostCOntrolMaxSpeed1 = (float)command.LoseControl[5],
                LostCOntrolMinSpeed2 = (float)command.LoseControl[6],
                LostCOntrolMaxSpeed2 = (float)command.LoseControl[7],
                LostControl_V1 = (float)command.LoseControl[8],
                LostControl_V2 = (float)command.LoseControl[9],
                LostControl_V3 = (float)command.LoseControl[10]
            };
            // Stores through Contexts.sharedInstance while the guard reads _contexts; the two
            // agree whenever the contexts passed in are the shared instance.
            Contexts.sharedInstance.game.SetBattleConfig(battleSetting);
        }
    }
}
