/*
 * Game-context component holding a single float value.
 */
using Entitas;

namespace FishRun
{
    [Game]
    public class TurboConsumeManaRadio : IComponent
    {
        public float value;
    }
}
