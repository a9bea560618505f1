// Stand-in for Unity's UnityEngine.AudioListener (engine not available here).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause;
    }
}
