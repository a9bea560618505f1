// Stand-in for Unity's UnityEngine.KeyCode (engine not available here).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        D = 100,
        E = 101,
        L = 108,
        R = 114,
        V = 118
    }
}
