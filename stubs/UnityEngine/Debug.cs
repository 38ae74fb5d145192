// Stand-in for UnityEngine.Debug (Unity engine): log lines go to the console.
namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Fixed at false in this stub; Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { System.Console.Error.WriteLine(message); }

        public static void LogWarning(object message) { System.Console.Error.WriteLine("Warning: " + message); }

        public static void LogError(object message) { System.Console.Error.WriteLine("Error: " + message); }

        public static void LogException(System.Exception exception) { System.Console.Error.WriteLine(exception); }
    }
}
