/*
 * Bool that CharacterAxeSystem passes to the character view and UI.
 */
using Entitas;

namespace FishRun
{
    /// <summary> 通用组件-怪物-玩家</summary>
    [Game]
    public class AxeComponent : IComponent
    {
        public bool value;
    }
}
