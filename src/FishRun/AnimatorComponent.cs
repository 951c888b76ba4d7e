/*
 * Game-context component holding an entity's IAnimator reference.
 */
namespace FishRun
{
    [Game]
    public class AnimatorComponent : Entitas.IComponent
    {
        public IAnimator value;
    }
}
