// Stand-in for Unity's UnityEngine.UI.Image (engine not available here).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }
}
