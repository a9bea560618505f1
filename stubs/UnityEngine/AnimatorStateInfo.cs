// Stand-in for Unity's UnityEngine.AnimatorStateInfo (engine not available here).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public float normalizedTime { get { return 1f; } }

        public bool IsName(string name) { return name == state; }
    }
}
