// The logging namespace that many battle files import (Debuger) and the log manager BattleUtils aliases as Logger.
namespace Debuger.Log
{
    /// <summary>
    /// Nothing in the game logs through it: the battle code writes with UnityEngine.Debug, under the
    /// switches in FishRun.Debuger. It exists so that `using Debuger;` and the Logger alias resolve.
    /// </summary>
    public static class LogManager
    {
    }
}
