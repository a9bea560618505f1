// Stand-in for Unity's UnityEngine.iOS namespace (src names it only in a using).
namespace UnityEngine.iOS
{
    internal class Placeholder { }
}
