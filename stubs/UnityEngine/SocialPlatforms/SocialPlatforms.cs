// Stand-in for Unity's UnityEngine.SocialPlatforms namespace (src names it only in a using).
namespace UnityEngine.SocialPlatforms
{
    internal class Placeholder { }
}
