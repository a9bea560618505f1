// Stand-in for Unity's UnityEngine.Input and Touch (engine not available here).

namespace UnityEngine
{
    /// What the host set for this frame: one pointer (mouse button 0 and one touch) and at most one key pressed.
    public static class Input
    {
        internal static Vector3? pendingDown;
        internal static bool pendingUp, down, up, held;
        internal static KeyCode? pendingKey, key;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKeyDown(KeyCode k) { return key == k; }
        public static bool GetButton(string buttonName) { return false; }
        public static int touchCount { get { return held || up ? 1 : 0; } }
        public static Touch[] touches
        {
            get { Touch t = new Touch(); t.position = mousePosition; return touchCount > 0 ? new Touch[] { t } : new Touch[0]; }
        }

        internal static void BeginFrame()
        {
            if (pendingDown != null) { mousePosition = pendingDown.Value; held = down = true; pendingDown = null; }
            if (pendingUp) { held = false; up = true; pendingUp = false; }
            key = pendingKey; pendingKey = null;
        }
        internal static void EndFrame() { down = up = false; key = null; }
        internal static void Clear() { EndFrame(); held = pendingUp = false; pendingDown = null; pendingKey = null; mousePosition = Vector3.zero; }
    }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }
}
