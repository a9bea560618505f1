// Stand-in for Unity's UnityEngine.TouchScreenKeyboard (engine not available here).
namespace UnityEngine
{
    /// The on-screen keyboard: Open shows one; the host or a test types into it with Type, which closes it as done.
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Current;

        public string text;
        public bool active = true;
        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            return Current = new TouchScreenKeyboard { text = text };
        }

        public static void Type(string text)
        {
            Current.text = text;
            Current.active = false;
            Current.done = true;
        }
    }

    public enum TouchScreenKeyboardType { ASCIICapable = 1 }
}
