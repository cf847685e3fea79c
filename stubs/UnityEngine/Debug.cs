// Stand-in for UnityEngine.Debug: writes to the console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception, exception.StackTrace);

        internal static void Write(LogType type, object message, string stack = "")
        {
            string text = message?.ToString() ?? "Null";
            if (unityLogger.logEnabled)
            {
                string line = type == LogType.Log ? text : $"[{type}] {text}";
                lock (typeof(Debug)) Console.WriteLine(line);
            }
            Application.RaiseLog(text, stack ?? "", type);
        }
    }
}
