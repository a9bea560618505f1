// Stand-in for Unity's UnityEngine.AudioClip (engine not available here).
namespace UnityEngine
{
    /// A clip with no samples: always loaded, length 0.
    public class AudioClip : Object
    {
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }

        public float length { get { return 0f; } }
    }
}
