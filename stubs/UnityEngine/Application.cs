// Stand-in for UnityEngine.Application and UnityEngine.SystemLanguage (Unity engine): the folder
// for saved data, the system language (English), Quit, which only raises a flag for the host, and
// OpenURL, which writes the address to the log.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        German
    }

    public static class Application
    {
        // UNITY_PERSISTENT_DATA_PATH when set (read on every access), else "PersistentData" beside
        // the program; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static void Quit() { EngineHost.QuitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }
}
