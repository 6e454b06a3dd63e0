// Stand-in for the Unity engine (not Unity's code): the log, written to the console (or to a listener the host sets).
using System;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Where log lines go; the console by default.</summary>
        public static Action<LogType, string> Listener = (type, text) => Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        static string Context(Object context) { return Object.IsAlive(context) ? " (" + context.name + ")" : ""; }
        public static void Log(object message) { Listener(LogType.Log, Text(message)); }
        public static void LogWarning(object message, Object context) { Listener(LogType.Warning, Text(message) + Context(context)); }
        public static void LogError(object message) { Listener(LogType.Error, Text(message)); }
        public static void LogError(object message, Object context) { Listener(LogType.Error, Text(message) + Context(context)); }
        public static void LogException(Exception exception) { Listener(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
