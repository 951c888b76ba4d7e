/*
 * Wraps one shared GameRandom behind static range helpers. If InitSeed was never called, the first
 * Range call seeds it with 1. id counts Range calls since the last seeding.
 */
using Framework.Utils;
using UnityEngine;

public static class RandomHelper
{
    private static GameRandom _random = null;
    private static long id;

    /// <summary>
    /// 设置种子
    /// </summary>
    /// <param name="seed"></param>
    public static void InitSeed(int seed)
    {
        _random = new GameRandom(seed);
        RandomHelper.id = 0;
    }

    /// <summary>
    /// 产生一个随机数 0 >= x < 100000
    /// </summary>
    /// <returns></returns>
    public static int Range()
    {
        Init();
        return _random.Next(0, 100000);
    }

    /// <summary>
    /// 产生一个随机数 x >= min,  x < max
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static int Range(int min, int max)
    {
        Init();
        // An empty or reversed range returns min without calling the generator, for example
        // Range(5, 5) gives 5.
        if (min >= max)
            return min;
        return _random.Next(min, max);
    }


    public static float Range(float min, float max)
    {
        Init();
        if (min >= max)
            return min;
        double value = _random.NextDouble();
        float totalValue = max - min;

        // Scales the draw to the span and shifts it by min. With min 1, max 3 and a draw of 0.25,
        // the result is 0.25 × 2 + 1 = 1.5.
        value *= totalValue;
        value += min;

        return (float) value;
    }

    private static void Init()
    {
        if (_random == null)
        {
            RandomHelper.InitSeed(1);
            RandomHelper.id = 0;
        }

        ++RandomHelper.id;
    }
}
