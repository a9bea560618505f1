// Stand-in for Unity's UnityEngine.Events.UnityEvent (engine not available here).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// Listeners run in the order added.
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}
