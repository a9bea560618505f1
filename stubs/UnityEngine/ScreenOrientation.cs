// Stand-in for Unity's UnityEngine.ScreenOrientation (engine not available here).
namespace UnityEngine
{
    public enum ScreenOrientation { AutoRotation = 5 }
}
