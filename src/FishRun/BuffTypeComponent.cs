/*
 * Game component storing which BuffType a buff entity is.
 */
namespace FishRun
{
    [Game]
    public class BuffTypeComponent : Entitas.IComponent
    {
        public BuffType value;
    }
}
