// Stand-in for Unity's UnityEngine.Random (engine not available here).
namespace UnityEngine
{
    /// One seeded generator (seed 0 by default); the same seed gives the same draws.
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        static int currentSeed;

        public static void InitState(int seed) { currentSeed = seed; rng = new System.Random(seed); }

        public static int seed { get { return currentSeed; } set { InitState(value); } }

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
    }
}
