// Stand-in for Unity's UnityEngine.AudioClip (engine not available here).
namespace UnityEngine
{
    /// A clip with no samples: always loaded, a minute long.
    public class AudioClip : Object
    {
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }

        public float length { get { return 60f; } }
    }
}
