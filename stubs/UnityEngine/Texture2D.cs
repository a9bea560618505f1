// Stand-in for Unity's UnityEngine.Texture2D (engine not available here).
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// Keeps its pixels (clear at first); the screen holds nothing drawn, so ReadPixels reads opaque black.
    public class Texture2D : Texture
    {
        readonly int w, h;
        readonly Color[] pixels;

        /// <summary>
        /// Unity's Texture2D has no parameterless public constructor. Here it gives a 1x1 texture.
        /// </summary>
        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
            pixels = new Color[w * h];
        }

        /// <summary>
        /// The source rectangle's x and y are ignored, and pixels that would land outside the
        /// texture are skipped. Unity reads from the given position on the screen or render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < w && destY + y < h) pixels[(destY + y) * w + destX + x] = Color.black;
        }

        /// <summary>
        /// An empty body, whereas Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// A real RGBA PNG of the pixels (row 0 of the texture is the bottom, as in Unity).
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color c = pixels[y * w + x];
                    raw.WriteByte(B(c.r)); raw.WriteByte(B(c.g)); raw.WriteByte(B(c.b)); raw.WriteByte(B(c.a));
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Put(ihdr, 0, (uint)w); Put(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte B(float v) { return (byte)(Mathf.Clamp01(v) * 255f + 0.5f); }

        static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[data.Length + 12];
            Put(buf, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            data.CopyTo(buf, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Put(buf, data.Length + 8, ~crc);
            s.Write(buf, 0, buf.Length);
        }
    }
}
