// The game's log switches, set once at start (GameApp.OnPreAppCreate).
namespace FishRun
{
    /// <summary>
    /// This class sits in FishRun on purpose: a global class of this name would collide with the
    /// Debuger namespace that twenty files import.
    /// </summary>
    public static class Debuger
    {
        /// <summary>
        /// Whether game log lines go to the console.
        /// </summary>
        public static bool EnableLog;

        /// <summary>
        /// Whether game log lines are also kept in a log file.
        /// </summary>
        public static bool EnableSave;

        /// <summary>
        /// Whether log lines carry their stack trace.
        /// </summary>
        public static bool EnableStack;
    }
}
