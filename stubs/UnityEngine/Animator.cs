// Stand-in for Unity's UnityEngine.Animator (engine not available here).
namespace UnityEngine
{
    /// No clips here, so every state has played to its end; before any Play the state is "Done".
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public float playbackTime;
        string state = "Done";

        public void Play(string stateName) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }
}
