// Stand-in for Unity's UnityEngine.Handheld (engine not available here).
namespace UnityEngine
{
    /// Nothing vibrates; calls are counted.
    public static class Handheld
    {
        public static int vibrateCount;

        public static void Vibrate() { vibrateCount++; }
    }
}
