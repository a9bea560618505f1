// Stand-in for Unity's UnityEngine.UI.Selectable (engine not available here).
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
}
