// Stand-in for Unity's UnityEngine.GUI (engine not available here).
namespace UnityEngine
{
    /// Nothing is drawn; TextArea gives back its text.
    public static class GUI
    {
        public static string TextArea(Rect position, string text) { return text; }
    }
}
