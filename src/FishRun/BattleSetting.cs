/*
 * Plain holder of player battle tuning values: volume, turn speed, angular acceleration, speed,
 * mass, turn rate, drive force, camera height, mana and turbo, attack, debility, bite, digestion
 * and lost-control settings. Every field is public and has no initializer, so a new instance holds
 * 0 for numbers and false for bools until it is assigned. Nothing here checks that a minimum is
 * below its matching maximum or that a threshold lies between them.
 */
namespace FishRun
{
    public class BattleSetting
    {
        /// <summary>
        /// The volume group pairs a minimum and a maximum with the thresholds at which volume
        /// begins to fall or grow; the angular acceleration, speed and mass groups below follow the
        /// same pattern.
        /// </summary>
        public float PlayerMinVolume; // 玩家最小体积
        public float PlayerMaxVolume; // 玩家最大体积
        public float PlayerVolumeDefeatMight; // BattleConfig.PlayerVolume[2]
        public float PlayerVolumeBeginLossMight; // BattleConfig.PlayerVolume[3]
        public float PlayerVolumeBeginAddMight; // BattleConfig.PlayerVolume[4]
        public float m3; // 玩家最小转速
        public float m4; // 玩家最大转速
        public float n2; // 最小转速体积
        public float PlayerMinAngularAcceleration; // 玩家最小角加速度
        public float PlayerMaxAngularAcceleration; // 玩家最大角加速度
        public float PlayerDefeatMightAngularAcceleration; // BattleConfig.PlayerAngularAcceleration[2]
        public float PlayerMightAngularAcceleration; // BattleConfig.PlayerAngularAcceleration[3]
        public float m5; // 最小角加速度转速
        public float n3; // 角加速度体积
        public float PlayerMinSpeed; // 玩家最小速度
        public float PlayerMaxSpeed; // 玩家最大速度
        public float PlayerDefeatMightSpeed; // BattleConfig.PlayerSpeed[2]
        public float PlayerMightSpeed; // BattleConfig.PlayerSpeed[3]
        public float PlayerBreakSpeed; // BattleConfig.PlayerSpeed[4]
        public float m6; // 最小速度转速
        public float m7; // 最大速度转速
        public float n4; // 最小速度角加速度
        public float PlayerInitMass; // 玩家初始质量
        public float PlayerMassBeginLossMight; // BattleConfig.PlayerMass[1]
        public float PlayerMassBeginAddMight; // BattleConfig.PlayerMass[2]
        public float k; // 大小-质量系数
        public float m; // 大小-质量阈值
        public float PlayerMinMass; // 玩家最小质量-NPC吃鱼（暂没用）
        public float PlayerMaxMass; // 玩家最大质量
        public float PlayerMassLossFactor; // BattleConfig.PlayerMass[5]
        public float PlayerMassAddFactor; // BattleConfig.PlayerMass[6]
        public float k2; // 最大速度-质量系数
        public float k3; // 最小角加速度-质量系数
        /// <summary>
        /// playerMinTurnRate is spelled with a lowercase first letter, unlike its maximum
        /// counterpart; code that maps config names onto fields must match this exact spelling.
        /// </summary>
        public float playerMinTurnRate; // 玩家转弯速率
        public float PlayerMaxTurnRate;
        public float PlayerMinSpeedFactor;
        public float PlayerMassTranslateFactorX;
        public float PlayerMassTranslateFactorY;
        public float PlayerMassTranslateFactorHead;
        public float PlayerMassTranslateFactorBody;
        public float PlayerMassTranslateFactorTail;
        public float PlayerMinAcceleration; // 玩家最小动力
        public float PlayerMaxAcceleration; // 玩家最大动力
        public float PlayerDefeatMightAcceleration; // BattleConfig.PlayerAcceleration[2]
        public float PlayerMightAcceleration; // BattleConfig.PlayerAcceleration[3]
        public float PlayerBreakAcceleration; // BattleConfig.PlayerAcceleration[4]
        public float m8; // 最小解动力转速
        public float m9; // 最大动力转速
        public float n5; // 最小动力最大速度
        public float CameraMinHieght;  // 镜头高度比
        public float CameraMaxHieght; // BattleConfig.CameraDist[1]
        public float q; // 比大小-高度系数
        public float PlayerInitMana; // 初始魔法值
        public float PlayerMaxMana; // 最大魔法值
        public float RecoverMana; // 每秒魔法值回复系数
        public float ManaMinConsume; // 加速魔法消耗最小值（固定值）
        public float ManaMaxConsume; // 加速魔法消耗最大值
        public float ManaConsumeBeginSubMight; // BattleConfig.TurboConsume[2]
        public float ManaConsumeBeginAddMight; // BattleConfig.TurboConsume[3]
        public float ManaConsumeFactor; // BattleConfig.TurboConsume[4]
        public float m1; // 小体积消耗魔法值
        public float m2; // 大体积消耗魔法值
        public float n1; // 魔法消耗体积系数
        public float TurboDuration; // 加速魔法持续时间
        public float TurboCD; // 加速魔法CD
        public float AttackTime;  // 攻击动作总时间
        public float DebilityThreshold;
        public float DebilityDuration;
        public float DebilityRecoverMana;
        public float DebilitySpeed;
        public float DebilityTurnRate;
        public float BiteCD; // 啃食CD
        public float BiteHeal; // 啃食回血值
        /// <summary>
        /// The two bite angles and HPInPerGrid are the only int fields; the bite angles have
        /// different documented ranges.
        /// </summary>
        public int BiteMaxAngle; // 啃食最大啃食角度（0-90度）
        public int BiteMinAngle; // 啃食最小啃食角度（0-180度）
        public float BiteSpeed; // 啃食速度
        public float DigestionSpeedFilter; // 消化加速度
        /// <summary>
        /// These two bools are the only flags in the class and default to false.
        /// </summary>
        public bool IsCanTurnOnDigestion; // 转弯是否开启消化
        public bool IsCanAttackOnDigestion; // 攻击是否开启消化
        public float HPBonusOnDigestion; // 每个生物的生命值加成
        public float TBaseOnDigestion;
        public float TMaxOnDigestion;
        public float TMinOnDigestion;
        public float NOnDigestion;
        public float AttackAdditionOnDigestion;
        public int HPInPerGrid;
        /// <summary>
        /// The lost-control settings are numbered times, numbered velocities and min/max speed
        /// pairs, plus one K factor.
        /// </summary>
        public float LostControlTime1;
        public float LostControlTime2;
        public float LostControlTime3;
        public float LostControl_K;
        public float LostCOntrolMinSpeed1;
        public float LostCOntrolMaxSpeed1;
        public float LostCOntrolMinSpeed2;
        public float LostCOntrolMaxSpeed2;
        public float LostControl_V1;
        public float LostControl_V2;
        public float LostControl_V3;
    }
}
