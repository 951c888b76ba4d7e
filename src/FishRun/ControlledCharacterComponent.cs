/*
 * Holds another game entity reference; LocalComponent is an empty flag.
 */
using Entitas;

namespace FishRun {
    [Game]
    public class ControlledCharacterComponent : IComponent {
        public GameEntity value;
    }
    
    public class LocalComponent : IComponent { }
}
