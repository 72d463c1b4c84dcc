// Stand-in for UnityEngine.Debug (the Unity engine is not available here): prints to standard output.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Every line logged, for the host and tests.</summary>
        public static readonly List<string> Lines = new List<string>();

        private static void Write(string kind, object message)
        {
            string line = "[" + kind + "] " + message;
            Lines.Add(line);
            System.Console.WriteLine(line);
        }

        public static void Log(object message) => Write("Log", message);
        public static void LogError(object message) => Write("Error", message);
    }
}
