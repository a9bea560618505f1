// Stand-in for Unity's UnityEngine.AudioSource (engine not available here).
namespace UnityEngine
{
    /// Nothing is heard: Play sets isPlaying, Pause clears it.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public float time;
        public bool loop;
        public bool ignoreListenerPause;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }
}
