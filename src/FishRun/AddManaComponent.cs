/*
 * Game-context component that holds a single float value.
 */
using Entitas;

namespace FishRun
{
    [Game]
    public class AddManaComponent : IComponent
    {
        public float value;
    }
}
