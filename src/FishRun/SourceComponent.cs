/*
 * Game-context component holding a single integer value.
 */
namespace FishRun
{
    [Game]
    public class SourceComponent : Entitas.IComponent
    {
        public int value;
    }
}
