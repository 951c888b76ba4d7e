// Stand-in for the Unity engine (headless): Debug, one line per message on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object s_lock = new object();

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // Line breaks become " | ", so each message is one output line, while Unity keeps a
            // message's line breaks.
            text = text.Replace("\r\n", "\n").TrimEnd('\n').Replace("\n", " | ");
            lock (s_lock)
            {
                Console.Out.WriteLine(prefix + text);
                Console.Out.Flush();
            }
        }

        public static void Log(object message) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void LogException(Exception exception, Object context) => Write("Exception: ", exception);
    }
}
