// Stand-in for Unity's UnityEngine.RenderTexture (engine not available here).
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
    }
}
