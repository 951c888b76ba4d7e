/*
 * Player flag with id, name and config id; the id has a primary entity index, so each id maps to
 * one entity and duplicate ids are rejected.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Null = JetBrains.Annotations.NotNullAttribute;
using FishRun;

namespace FishRun {
    [Game]
    public class PlayerComponent : IComponent {
    }

    [Game]
    public class PlayerIdComponent : IComponent {
        [PrimaryEntityIndex] public int value;
    }

    [Game]
    public class PlayerNameComponent : IComponent {
        public string value;
    }
    [Game]
    public class PlayerConfigIDComponent : IComponent {
        public int value;
    }

}
