// Stand-in for Unity's UnityEngine.Behaviour (engine not available here).
namespace UnityEngine
{
    /// A component that can be switched on and off; OnEnable/OnDisable follow enabled while the object is active.
    public class Behaviour : Component
    {
        internal bool enabledField = true, awoken, started, onEnabled;
        public bool enabled
        {
            get { return enabledField; }
            set { if (value == enabledField) return; enabledField = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled { get { return enabledField && go != null && go.activeInHierarchy; } }
    }
}
