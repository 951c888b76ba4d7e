/*
 * Two unique game-context components hold the world config and battle settings that
 * InitWorldSystem and InitBattleSettingSystem each set once.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using FishRun;

namespace FishRun
{
    [Game, Unique]
    public class WorldConfigComponent : IComponent
    {
        public WorldConfig value;
    }
}
namespace FishRun
{
    [Game, Unique]
    public class BattleConfigComponent : IComponent
    {
        public BattleSetting value;
    }
}
