// Stand-in for Unity's UnityEngine.WWW (engine not available here).
namespace UnityEngine
{
    /// A request that is done at once; audio comes back as a blank clip named after the file.
    public class WWW
    {
        readonly string url;
        public ThreadPriority threadPriority;
        public WWW(string url) { this.url = url; }
        public AudioClip GetAudioClip(bool threeD)
        {
            AudioClip c = new AudioClip();
            c.name = System.IO.Path.GetFileNameWithoutExtension(url);
            return c;
        }
    }
}
