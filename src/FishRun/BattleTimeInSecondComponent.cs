/*
 * Declares a unique status-context component holding an integer battle time.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    [Status, Unique]
    public class BattleTimeInSecondComponent : IComponent
    {
        public int value;
    }
}
