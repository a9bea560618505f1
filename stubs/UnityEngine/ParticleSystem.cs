// Stand-in for Unity's UnityEngine.ParticleSystem (engine not available here).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Stop() { isPlaying = false; }
    }
}
