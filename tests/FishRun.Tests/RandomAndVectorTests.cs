/*
 * Checks the deterministic number sources and the fixed-point vector encoding that lock-step
 * clients depend on to agree: GameRandom against System.Random with the same seed, RandomHelper's
 * reseeding and degenerate ranges, and TVector3 conversion.
 */
using Framework.Utils;
using UnityEngine;
using Xunit;

namespace FishRun.Tests
{
    // The lock-step battle needs every client to draw the same numbers from the same seed.
    public class RandomAndVectorTests
    {
        [Fact]
        public void GameRandomFollowsTheSubtractiveGeneratorOfItsSeed()
        {
            var game = new GameRandom(12345);
            var reference = new System.Random(12345);
            for (int i = 0; i < 200; i++)
            {
                Assert.Equal(reference.Next(0, 100000), game.Next(0, 100000));
            }
            // With min above max, Next(5, 1) returns 0, whereas System.Random would throw for that
            // range.
            Assert.Equal(0, game.Next(5, 1));
        }

        [Fact]
        public void RandomHelperRepeatsAfterReseedAndHandlesEmptyRanges()
        {
            RandomHelper.InitSeed(99);
            int[] first = { RandomHelper.Range(), RandomHelper.Range(0, 10), RandomHelper.Range() };
            RandomHelper.InitSeed(99);
            Assert.Equal(first, new[] { RandomHelper.Range(), RandomHelper.Range(0, 10), RandomHelper.Range() });
            Assert.Equal(5, RandomHelper.Range(5, 5));
            // An empty or reversed range returns its min: Range(5, 5) gives 5, and Range(3f, 1f)
            // gives 3f.
            Assert.Equal(3f, RandomHelper.Range(3f, 1f));
            float f = RandomHelper.Range(1f, 3f);
            Assert.InRange(f, 1f, 3f);
        }

        [Fact]
        public void VectorsCrossTheWireInTruncatedThousandths()
        {
            // ToThrift scales by 1000 and truncates toward zero: 1.2349 becomes 1234, and -0.0009
            // becomes 0, not -1.
            AutoGen.TVector3 wire = new Vector3(1.2349f, -0.0009f, 2f).ToThrift();
            Assert.Equal(1234, wire.X);
            Assert.Equal(0, wire.Y);
            Assert.Equal(2000, wire.Z);
            Vector3 back = new AutoGen.TVector3 { X = 1500, Y = -250, Z = 0 }.ToVector3();
            Assert.Equal(1.5f, back.x, 5);
            Assert.Equal(-0.25f, back.y, 5);
        }
    }
}
