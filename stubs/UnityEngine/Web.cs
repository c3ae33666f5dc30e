// Stand-in for the game engine's API (not the engine): WWW, WWWForm, Texture, Texture2D.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // An HTTP GET started at once. STUB_WEB (a base URL) turns http://HOST/PATH?Q into $STUB_WEB/HOST/PATH?Q.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task request;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url)
        {
            string web = Environment.GetEnvironmentVariable("STUB_WEB");
            if (!string.IsNullOrEmpty(web) && url.StartsWith("http://"))
                url = web.TrimEnd('/') + "/" + url.Substring("http://".Length);
            request = Task.Run(() => Fetch(url));
        }

        async Task Fetch(string address)
        {
            try
            {
                using var response = await client.GetAsync(address);
                data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        internal void Wait() => request.Wait();

        public bool isDone => request.IsCompleted;
        public string error => isDone ? failure : null;
        public byte[] bytes => isDone ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
    }

    public class WWWForm
    {
        // Read by the plug-in stand-ins.
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        internal readonly Dictionary<string, (byte[] data, string fileName)> files = new Dictionary<string, (byte[] data, string fileName)>();

        public void AddField(string fieldName, string value) => fields[fieldName] = value;
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => files[fieldName] = (contents, fileName);
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    // Keeps PNG bytes; with nothing loaded it stands for a blank picture of its size.
    public class Texture2D : Texture
    {
        byte[] png;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted, whereas Unity's LoadImage also takes JPG; width and
            // height come from the IHDR fields at bytes 16 and 20 without decoding any pixels.
            if (data == null || data.Length < 24 || data[0] != 0x89 || Encoding.ASCII.GetString(data, 1, 3) != "PNG") return false;
            png = data;
            width = BigEndian(data, 16);
            height = BigEndian(data, 20);
            return true;
        }

        // The screen is never drawn, so what is read is a blank picture.
        public void ReadPixels(Rect source, int destX, int destY) => png = null;
        /// <summary>
        /// Empty: Unity uploads the changed pixels to the graphics device here.
        /// </summary>
        public void Apply() { }

        /// <summary>
        /// Returns the loaded bytes unchanged, or a generated all-black PNG of this size; Unity
        /// encodes the texture's current pixels.
        /// </summary>
        public byte[] EncodeToPNG() => png ?? BlankPng(width, height);

        static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

        static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static byte[] BlankPng(int w, int h)
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal))
                z.Write(new byte[(w * 3 + 1) * h]); // each row: filter 0, then black RGB pixels
            var header = new MemoryStream();
            header.Write(BigEndian((uint)w));
            header.Write(BigEndian((uint)h));
            header.Write(new byte[] { 8, 2, 0, 0, 0 }); // 8 bits, RGB, deflate, no filter, no interlace
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(BigEndian((uint)data.Length));
            s.Write(body);
            s.Write(BigEndian(Crc32(body)));
        }

        static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }
}
