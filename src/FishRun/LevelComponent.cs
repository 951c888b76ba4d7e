/*
 * Game components for level, float mana, conterMana and an integer score. TriggerCreep treats a
 * conterMana of -1 specially, and CharacterReduceScoreSystem lowers the score over time.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    [Game]
    public class LevelComponent : IComponent
    {
        public int value;
    }

    [Game]
    public class ManaComponent : IComponent
    {
        public float value;
    }

    [Game]
    public class ConterManaComponent : IComponent
    {
        public float value;
    }
}
[Game]
public class ScoreComponent : IComponent
{
    public int value;
}
