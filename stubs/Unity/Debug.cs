// Stand-in for Unity's UnityEngine.Debug and Application.logMessageReceived: logs go to the console
// and to the subscribers of logMessageReceived, where a test can observe them.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(LogType type, object message, string stackTrace = "")
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : $"{type}: {text}");
            logMessageReceived?.Invoke(text, stackTrace, type);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Logged with an empty stack trace, whereas Unity passes the caller's stack to
        /// logMessageReceived by default.
        /// </summary>
        public static void Log(object message) => Application.Log(LogType.Log, message);
        public static void LogWarning(object message) => Application.Log(LogType.Warning, message);
        public static void LogError(object message) => Application.Log(LogType.Error, message);

        public static void LogException(Exception exception) =>
            Application.Log(LogType.Exception, $"{exception.GetType().Name}: {exception.Message}", exception.StackTrace);
    }
}
