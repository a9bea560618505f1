// Stand-in for Unity's UnityEngine.Events.UnityAction (engine not available here).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
