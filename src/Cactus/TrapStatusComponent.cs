/*
 * Holds a trap's TrapStatus; changes make TrapStatusSystem refresh the trap's look.
 */
using Entitas;

// Trap
namespace Cactus
{
    [Game]
    public class TrapStatusComponent : IComponent
    {
        public TrapStatus value;
    }
}
