/*
 * Flag whose addition makes CharacterAttackSystem resolve one axe swing.
 */
using Entitas;

namespace FishRun
{
    [Game]
    public class AxeAttackComponent : Entitas.IComponent
    {
    }
}
