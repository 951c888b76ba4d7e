/*
 * A seedable pseudo-random generator that keeps a 56-slot table and two moving read indexes as
 * instance state, so the same seed always replays the same sequence. The constructor fills and
 * stirs the table from the seed. Every public draw goes through Sample, which advances both
 * indexes, subtracts one slot from the other and writes the difference back, so every call changes
 * the state. Invalid ranges return 0 rather than throwing.
 */
using System;

namespace Framework.Utils
{
    /// <summary>
    /// 根据一定的算法 随机生成数字
    /// </summary>
    public class GameRandom
    {
        private const int MBIG = int.MaxValue;
        private const int MSEED = 161803398;
        private const int MZ = 0;

        int inext;
        int inextp;
        public GameRandom()
            : this(Environment.TickCount)
        {

        }

        /// <summary>
        /// Slot 0 is never read or written; the state lives in slots 1 to 55.
        /// </summary>
        int[] SeedArray = new int[56];
        public GameRandom(int Seed)
        {
            int ii;
            int mj, mk;

            // Math.Abs throws OverflowException for int.MinValue, so that seed cannot be used.
            mj = MSEED - Math.Abs(Seed);
            SeedArray[55] = mj;
            mk = 1;
            // Spreads values across the table with stride 21 modulo 55, so consecutive steps land
            // far apart.
            for (int i = 1; i < 55; ++i)
            {
                ii = (21 * i) % 55;
                SeedArray[ii] = mk;

                mk = mj - mk;
                if (mk < 0)
                    mk += MBIG;

                mj = SeedArray[ii];
            }

            // Four stirring passes, each subtracting the slot 31 positions ahead (wrapping within
            // 1 to 55) and adding MBIG back whenever the result goes negative.
            for (int k = 1; k < 5; ++k)
            {
                for (int i = 1; i < 56; ++i)
                {
                    SeedArray[i] -= SeedArray[1 + (i + 30) % 55];
                    if (SeedArray[i] < 0)
                        SeedArray[i] += MBIG;
                }
            }

            this.inext = 0;
            // The indexes start 21 apart, and Sample increments before reading, so the first draw
            // uses slots 1 and 22.
            this.inextp = 21;
            Seed = 1;
        }

        protected virtual double Sample()
        {
            int retVal;
            int locINext = inext;
            int locINextp = inextp;

            if (++locINext >= 56)
                locINext = 1;

            if (++locINextp >= 56)
                locINextp = 1;

            retVal = SeedArray[locINext] - SeedArray[locINextp];
            if (retVal < 0)
                retVal += MBIG;

            SeedArray[locINext] = retVal;

            inext = locINext;
            inextp = locINextp;

            // Scales the stored difference into a double by dividing by int.MaxValue.
            return retVal * (1.0 / MBIG);
        }

        public virtual int Next()
        {
            return (int)(Sample() * MBIG);
        }

        public virtual int Next(int minValue, int maxValue)
        {
            if (minValue > maxValue)
                return 0;

            int num = maxValue - minValue;
            // Only negative when maxValue − minValue overflowed, as with int.MinValue to
            // int.MaxValue, so that case redoes the width in long arithmetic.
            if (num < 0)
            {
                long retVal = (long)maxValue - (long)minValue;
                return (int)((long)(Sample() * retVal) + minValue);
            }

            // e.g. Next(5, 10) computes 5 + (int)(Sample()·5), and equal bounds give num = 0 and
            // return minValue.
            return (int)(Sample() * (num)) + minValue;
        }

        public virtual int Next(int maxValue)
        {
            if (maxValue < 0)
                return 0;

            return (int)(Sample() * maxValue);
        }

        public virtual double NextDouble()
        {
            return Sample();
        }

        public virtual void NextBytes(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            for (int i = 0; i < buffer.Length; ++i)
                buffer[i] = (byte)(Sample() * (256));
        }
    }
}
