/*
 * Turns a character's mass or scale into battle values: body scale, displayed mass, camera height
 * and distance, turning and linear acceleration, top speed, mana drain, digestion time and
 * loss-of-control speeds. It also edits the animation flag set on a game entity. Coefficients come
 * from the battleConfig component on Contexts.sharedInstance.game, fetched on the first formula
 * call, so that component must exist by then. Most mass curves combine a term that climbs toward a
 * cap with one that decays as mass grows, and non-positive mass short-circuits to zero or a
 * configured minimum.
 */
using UnityEngine;
using Logger = Debuger.Log.LogManager;

namespace FishRun.Utils
{
    public class BattleUtils
    {
        /// <summary>
        /// Assigned only while null and never reset by this class, so later replacements of the
        /// battleConfig component are not seen here.
        /// </summary>
        private static BattleSetting _setting;
        private static BattleSetting setting
        {
            get
            {
                if (_setting == null)
                {
                    _setting = Contexts.sharedInstance.game.battleConfig.value;
                }
                return _setting;
            }
        }

        public static float ReduceMass(float mass)
        {
            if (mass <= 0)
            {
                return 0;
            }

            // Power law k·mass^m; e.g. k = 2 and m = 0.5 turn a mass of 16 into 2·4 = 8.
            return setting.k * Mathf.Pow(mass, setting.m);
        }

        public static float GetScaleByMass(float mass)
        {
            if (mass <= 0)
            {
                return 0;
            }

            float x = mass * setting.n2;
            // At x = 0 this is PlayerMinVolume, and with m3, m4 below 1 it approaches
            // PlayerMaxVolume as x grows; e.g. Max 10, Min 1, m3 = m4 = 0.5, x = 1 gives 10 − 5 +
            // 0.5 = 5.5.
            return setting.PlayerMaxVolume - setting.PlayerMaxVolume * (Mathf.Pow(setting.m3, x)) +
                   setting.PlayerMinVolume * (Mathf.Pow(setting.m4, x));
        }

        /// <summary>
        /// 风景与角色尺寸相关函数
        /// 根据当前角色尺寸计算观察视角高度
        /// </summary>
        public static float CameraHeight(float scale)
        {
            if (scale <= 0)
            {
                return setting.CameraMinHieght;
            }

            // Linear in scale and anchored so a scale equal to PlayerMinVolume yields
            // CameraMinHieght, which is also what non-positive scale returns.
            return setting.CameraMinHieght + setting.q * (scale - setting.PlayerMinVolume);
        }

        /// <summary>
        /// 根据当前角色尺寸计算 观察角色距离
        /// </summary>
        public static float CameraDist(float scale, float fov)
        {
            float h = CameraHeight(scale);
            // Distance at which half the field of view spans the height, d = h / tan(fov/2); e.g.
            // h = 10 and fov = 90 give tan 45° = 1, so d = 10.
            float d = h / Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
            return d;
        }

        /// <summary>
        /// 转身加速度 由质量决定
        /// </summary>
        public static float GetAngularAcceleration(float mass)
        {
            if (mass <= 0)
            {
                return setting.PlayerMinAngularAcceleration;
            }

            // With m5 below 1 the power term shrinks as mass·n3 grows, so the result slides from
            // the maximum toward PlayerMinAngularAcceleration.
            return (setting.PlayerMaxAngularAcceleration - setting.PlayerMinAngularAcceleration) *
                   Mathf.Pow(setting.m5, mass * setting.n3) + setting.PlayerMinAngularAcceleration;
        }

        /// <summary>
        /// 速度与质量相关函数
        /// 速度与质量曲线图
        /// 根据传入的质量 返回对应的角色速度
        /// </summary>
        public static float GetPlayerMaxSpeed(float mass)
        {
            if (mass <= 0)
            {
                return setting.PlayerMinSpeed;
            }

            float x = mass * setting.n4;
            // Same curve shape as GetScaleByMass: PlayerMinSpeed at x = 0, approaching
            // PlayerMaxSpeed as x grows when m6 and m7 are below 1.
            return setting.PlayerMaxSpeed - setting.PlayerMaxSpeed * Mathf.Pow(setting.m6, x) +
                   setting.PlayerMinSpeed * Mathf.Pow(setting.m7, x);
        }

        /// <summary>
        /// 消耗魔法速度的计算公式
        /// 通过当前的质量进行判断
        /// </summary>
        public static float ConsumeMama(float mass)
        {
            if (mass <= 0)
            {
                return setting.ManaMinConsume;
            }

            float x = mass * setting.n1;
            // Same curve shape again, running from ManaMinConsume at x = 0 toward ManaMaxConsume.
            return setting.ManaMaxConsume - setting.ManaMaxConsume * Mathf.Pow(setting.m1, x) +
                        setting.ManaMinConsume * Mathf.Pow(setting.m2, x);
        }

        /// <summary>
        /// 计算速度加速度公式
        /// </summary>
        public static float SpeedAcceletationRatio(float mass)
        {
            if (mass <= 0)
            {
                return setting.PlayerMinAcceleration;
            }
            float x = mass * setting.n5;
            // Signs are reversed from the other curves: at x = 0 this gives Min + Max − Min =
            // PlayerMaxAcceleration, and with m8, m9 below 1 it falls toward
            // PlayerMinAcceleration.
            return setting.PlayerMinAcceleration + setting.PlayerMaxAcceleration * (Mathf.Pow(setting.m8, x)) -
                   setting.PlayerMinAcceleration * (Mathf.Pow(setting.m9, x));
        }

        /// <summary>
        /// 质量转换公式
        /// </summary>
        /// <param name="massA"></param>
        /// <param name="massB"></param>
        /// <param name="hurt">不大于0时按1计算</param>
        public static float TranslationMass(float massA, float massB, float hurt = -1)
        {
            // Negative masses count as 0; e.g. factors X = 0.5 and Y = 0.1, masses 100 and 50,
            // hurt 2 give (50 + 5)·2 = 110.
            massA = Mathf.Max(massA, 0);
            massB = Mathf.Max(massB, 0);
            return (massA * setting.PlayerMassTranslateFactorX + massB * setting.PlayerMassTranslateFactorY) *
                   (hurt <= 0 ? 1 : hurt);
        }

        /// <summary>
        /// 显示mass相关
        /// </summary>
        public static string ShowMass(float mass)
        {
            mass = Mathf.Max(mass, 0);
            // The shown figure is mass^k2 + k3, not the raw mass.
            mass = Mathf.Pow(mass, setting.k2) + setting.k3;
            string str = string.Empty;
            // Above 10,000,000 the value is shown in whole millions with T, e.g. 12,345,678
            // becomes "12T"; above 10,000 it is truncated thousands with Kg, e.g. 25,600 becomes
            // "25Kg"; otherwise it is rounded up in grams.
            if (mass > 10000000)
            {
                //100万转T
                str = string.Format("{0}T", (int)(mass / 1000000));
            }
            else if (mass > 10000)
            {
                //10000转kg
                str = string.Format("{0}Kg", (int)(mass / 1000));
            }
            else
            {
                str = string.Format("{0}g", Mathf.CeilToInt(mass));
            }

            return str;
        }

        /// <summary>
        /// 根据mass 取得对应角色怪物等级
        /// </summary>
        public static int GetCharacterLevelIDByMass(float mass)
        {
            float curScale = GetScaleByMass(mass);
            // Every quarter unit of scale above PlayerMinVolume is one level, rounded up; e.g. a
            // scale of PlayerMinVolume + 0.6 gives ceil(2.4) = 3.
            return Mathf.CeilToInt((curScale - setting.PlayerMinVolume) * 4);
        }

        /// <param name="scaleA">玩家</param>
        /// <param name="scaleB">对手</param>
        public static float DigestionTime(float scaleA, float scaleB)
        {
            // Longer for a larger prey relative to the player and for a larger player; e.g. TBase
            // 2, scaleB 1, scaleA 2, N 0.5 give 2·0.5·2 = 2 before the clamp.
            float time = setting.TBaseOnDigestion * scaleB / scaleA * (1 + scaleA * setting.NOnDigestion);
            time = Mathf.Clamp(time, setting.TMinOnDigestion, setting.TMaxOnDigestion);
            return time;
        }

        public static bool HasAnimatorMotion(GameEntity entity, AnimatorMotionType motion)
        {
            if (!entity.hasAnimation)
            {
                return false;
            }

            return HasAnimatorMotion(entity.animation.value, motion);
        }

        public static bool HasAnimatorMotion(AnimatorMotionType origion, AnimatorMotionType motion)
        {
            // Bit-flag test that is true when any bit of motion is set in origion, not only when
            // all of them are.
            return !((origion & motion) == 0);
        }

        public static AnimatorMotionType RemoveAinmatorMotion(AnimatorMotionType origion, AnimatorMotionType remove)
        {
            return origion & ~remove;
        }

        public static AnimatorMotionType AddAinmatorMotion(AnimatorMotionType origion, AnimatorMotionType add)
        {
            return origion | add;
        }

        public static void ReplaceAinmatorMotion(GameEntity entity, AnimatorMotionType motionType, bool isAdd)
        {
            if (!entity.hasAnimation)
            {
                return;
            }

            AnimatorMotionType newType = AnimatorMotionType.None;
            if (isAdd)
            {
                newType = AddAinmatorMotion(entity.animation.value, motionType);
            }
            else
            {
                newType = RemoveAinmatorMotion(entity.animation.value, motionType);
            }

            // The component is replaced only when the flags change, so adding a flag already set
            // or removing one already clear leaves the entity untouched.
            if (newType != entity.animation.value)
            {
                entity.ReplaceAnimation(newType);
            }
        }

        /// <summary>
        /// 攻击方失控速度计算
        /// </summary>
        /// <param name="scaleAttack"></param>
        /// <param name="scaleAttacked"></param>
        public static float AttackLoseControlSpeed(float scaleAttack, float scaleAttacked)
        {
            // Relative size gap plus LostControl_K, times LostControl_V1; e.g. attacker 2, target
            // 1, K 0.5, V1 4 give (0.5 + 0.5)·4 = 4 before the clamp, and a bigger target makes
            // the gap negative.
            float attackLoseControl = (((scaleAttack - scaleAttacked) / scaleAttack + setting.LostControl_K) * setting.LostControl_V1);
            return Mathf.Clamp(attackLoseControl, setting.LostCOntrolMinSpeed1, setting.LostCOntrolMaxSpeed1);
        }

        /// <summary>
        /// 被攻击方失控速度计算
        /// </summary>
        /// <param name="scaleAttack"></param>
        /// <param name="scaleAttacked"></param>
        public static float AttackedLoseControlSpeed(float scaleAttack, float scaleAttacked)
        {
            // Grows with the attacker-to-target scale ratio, e.g. 2 against 1 gives
            // 2·LostControl_V2, then clamped to the second min/max pair.
            float attackedLoseControl = scaleAttack / scaleAttacked * setting.LostControl_V2;
            return Mathf.Clamp(attackedLoseControl, setting.LostCOntrolMinSpeed2, setting.LostCOntrolMaxSpeed2);
        }

        /// <summary>
        /// 碰撞双方计算公式
        /// </summary>
        /// <param name="scaleSelf"></param>
        /// <param name="scaleOther"></param>
        public static float CollisionLoseControlSpeed(float scaleSelf, float scaleOther)
        {
            // The other side's share of the combined scale times LostControl_V3, unclamped; e.g.
            // self 1 and other 3 give 0.75·V3, so the smaller body gets the larger speed.
            return scaleOther / (scaleSelf + scaleOther) * setting.LostControl_V3;
        }

        /// <summary>
        /// 截取5小数点
        /// </summary>
        public static float CutOff5(float value)
        {
            // Truncates toward zero through a long at five decimals, so 1.234567 becomes
            // 123456·0.00001, about 1.23456 as a float.
            return (long)(value * 100000) * 0.00001f;
        }

        public static void CutOff5(ref Vector3 value)
        {
            // Truncates each component of the caller's vector in place through ref.
            value.x = CutOff5(value.x);
            value.y = CutOff5(value.y);
            value.z = CutOff5(value.z);
        }
    }
}
