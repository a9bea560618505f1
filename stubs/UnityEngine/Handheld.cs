// Stand-in for Unity's UnityEngine.Handheld (engine not available here).
namespace UnityEngine
{
    /// Nothing vibrates.
    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
