// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData (engine not available here).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}
