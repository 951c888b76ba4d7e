/*
 * Static helpers that read global config tables and shared game state. They round phase times,
 * compute a damage argument that scales with the round and is capped, test whether a target is
 * within the player's axe range and cone, and keep the game controller's per-level creep counters.
 */
using UnityEngine;
public class DGameUtil
{

    /// <summary>
    /// 根据关卡时间区间ID获取时间
    /// </summary>
    /// <param name="id">时间区间ID</param>
    /// <param name="index">索引名称</param>
    /// <returns></returns>
    public static int GameGlobalSplitInfo(int id, int index)
    {
        // Mathf.RoundToInt rounds halves to even, so a stored time of 2.5 becomes 2.
        return Mathf.RoundToInt(AppFacade.DManager.DDataTableManager.GetTime(id, index));
    }

    public static float GetChange(int id)
    {
        // Only the first parameter of a global config entry is returned; the damage helper below
        // reads its multipliers and caps through this.
        return AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(id).param_0;
    }

    public static int GetDamageArg(int level)
    {
        int value = 0;
        switch (level)
        {
            case 1:
                // Each level uses a pair of config entries: the round number times the truncated
                // first entry, capped by the second. E.g. round 3, multiplier 2.7 and cap 5 give
                // 3*2=6, then 5.
                value = Contexts.sharedInstance.status.gameTimeUniqueRound.value * (int)GetChange(815);
                if (value > GetChange(816))
                {
                    value = (int)GetChange(816);
                }
                break;
            case 2:
                value = Contexts.sharedInstance.status.gameTimeUniqueRound.value * (int)GetChange(817);
                if (value > GetChange(818))
                {
                    value = (int)GetChange(818);
                }
                break;
            case 3:
                value = Contexts.sharedInstance.status.gameTimeUniqueRound.value * (int)GetChange(819);
                if (value > GetChange(820))
                {
                    value = (int)GetChange(820);
                }
                break;
            // Levels outside 1 to 3 yield 0.
            default:
                break;
        }
        return value;
    }

    public static bool IsAxeAngle(Vector3 selfPos, Vector3 targetPos, Vector3 selfForward)
    {
        DPlayerStruct PlayerData = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        // axeDis is compared after a square root, so it holds a squared range; e.g. 9 allows 3
        // units. The player row is looked up by the fixed key "1".
        if (Vector3.Distance(selfPos, targetPos) <= System.Math.Sqrt(PlayerData.axeDis))
        {
            Vector3 d = targetPos - selfPos;
            Vector3 v = selfForward;
            // Vector3.Angle is unsigned and in degrees, so axeAngle is a half-width on either side
            // of the forward direction.
            float angle = Vector3.Angle(d, v);
            if (angle <= PlayerData.axeAngle)
            {
                return true;
            }
        }
        return false;
    }

    public static void SubCount(GameEntity creep)
    {
        // Any level other than 1 or 2 is counted as level 3; the per-level counters are clamped at
        // zero, while creepCount is decremented for every creep.
        if (creep.level.value == 1)
        {
            SingletonMono<FishRun.GameController>.Instance.Creep1Count--;
            if (SingletonMono<FishRun.GameController>.Instance.Creep1Count < 0)
            { 
                SingletonMono<FishRun.GameController>.Instance.Creep1Count = 0;
            }
        }
        else if (creep.level.value == 2)
        {
            SingletonMono<FishRun.GameController>.Instance.Creep2Count--;
            if (SingletonMono<FishRun.GameController>.Instance.Creep2Count < 0)
            {
                SingletonMono<FishRun.GameController>.Instance.Creep2Count = 0;
            }
        }
        else
        {
            SingletonMono<FishRun.GameController>.Instance.Creep3Count--;
            if (SingletonMono<FishRun.GameController>.Instance.Creep3Count < 0)
            {
                SingletonMono<FishRun.GameController>.Instance.Creep3Count = 0;
            }
        }
        SingletonMono<FishRun.GameController>.Instance.creepCount--;
    }
}
