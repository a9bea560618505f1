// Stand-in for Unity's UnityEngine.Time (engine not available here).
namespace UnityEngine
{
    /// Simulated time: every frame adds a fixed 1/30 s.
    public static class Time
    {
        internal static float levelLoadTime;
        public static float time { get; internal set; }
        public static float deltaTime { get { return 1f / 30f; } }
        public static int frameCount { get; internal set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
    }
}
