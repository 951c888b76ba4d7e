/*
 * Game component holding an AnimatorMotionType; Event(Self) generates listeners on the same
 * entity.
 */
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    [Game]
    [Event(EventTarget.Self)]
    public class AnimationComponent : Entitas.IComponent
    {
        public AnimatorMotionType value;
    }
}
