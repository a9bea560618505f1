// Stand-in for Unity's UnityEngine.Debug (engine not available here).
using System;

namespace UnityEngine
{
    /// Logging: one line per call on standard error.
    public static class Debug
    {
        /// <summary>
        /// Newlines in a message become " | ", so each call stays on one line.
        /// </summary>
        static void Write(string kind, object message) { Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()).Replace("\n", " | ")); }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e)
        {
            // Keeps at most three non-reflection stack lines; Unity logs the whole trace.
            string[] at = Array.FindAll((e.StackTrace ?? "").Split('\n'), l => !l.Contains("System.Reflection"));
            Write("Exception: ", e.GetType().Name + ": " + e.Message + " " + string.Join(" ", at, 0, Math.Min(3, at.Length)).Trim());
        }
    }
}
