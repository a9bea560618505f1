// Stand-in for Unity's UnityEngine.AudioDataLoadState (engine not available here).
namespace UnityEngine
{
    public enum AudioDataLoadState { Loaded = 2 }
}
