// Marker for one player command queued by BattleInput (AutoGen.FrameCommand).
namespace LockStep
{
    /// <summary>
    /// Not PureMVC's ICommand. It lives in LockStep, not the global namespace, so that AppFacade's
    /// `where T : ICommand` still means PureMVC's.
    /// </summary>
    public interface ICommand
    {
    }
}
