using UnityEngine;

namespace Cinemachine
{
    /// <summary>Writes Cinemachine's messages to the engine's log, tagged with the object they concern</summary>
    internal static class CinemachineDebugLogger
    {
        /// <summary>Log an error</summary>
        /// <param name="context">The object the message concerns</param>
        /// <param name="format">A string.Format format</param>
        /// <param name="args">The format's arguments</param>
        public static void LogError(Object context, string format, params object[] args)
        {
            Debug.LogError(string.Format(format, args), context);
        }

        /// <summary>Log a warning</summary>
        /// <param name="context">The object the message concerns</param>
        /// <param name="format">A string.Format format</param>
        /// <param name="args">The format's arguments</param>
        public static void LogWarn(Object context, string format, params object[] args)
        {
            Debug.LogWarning(string.Format(format, args), context);
        }
    }
}
