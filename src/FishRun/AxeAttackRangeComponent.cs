/*
 * Axe sector for IsInAttackRange: distance band plus half-angle in degrees.
 */
using Entitas;

namespace FishRun
{
    [Game]
    public class AxeAttackRangeComponent : IComponent
    {
        public float maxDist;
        public float minDist;
        public float angle;
    }
}
