// Stand-in for Unity's UnityEngine.Application (engine not available here).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static bool isEditor { get { return false; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".citygame") : p;
            }
        }
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage l;
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), true, out l) ? l : SystemLanguage.English;
            }
        }
        /// Loads the scene at the end of the current frame.
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
        /// <summary>
        /// This stub only writes the URL to the console, unlike Unity, which opens it with the
        /// system's handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }
}
