/*
 * Feature whose constructor adds no systems, so running it does nothing.
 */
using Entitas;

namespace FishRun
{
    public class AttackSystems : Feature
    {
        public AttackSystems(Contexts contexts, Services services)
        {
        }
    }
}
