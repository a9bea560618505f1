// Stand-in for Unity's UnityEngine.TouchScreenKeyboard (engine not available here).
namespace UnityEngine
{
    /// No keyboard appears: Open gives one that is already closed and done, holding the text it was opened with.
    public class TouchScreenKeyboard
    {
        public string text;
        public bool active;
        public bool done = true;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            return new TouchScreenKeyboard { text = text };
        }
    }

    public enum TouchScreenKeyboardType { ASCIICapable = 1 }
}
