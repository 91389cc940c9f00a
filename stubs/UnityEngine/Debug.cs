// Stand-in for UnityEngine (Unity's engine API): the log goes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        /// <summary>
        /// The context is ignored; Unity links the logged message to that object.
        /// </summary>
        public static void LogError(object message, Object context) => LogError(message);

        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));

        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }
}
