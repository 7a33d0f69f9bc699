// Stand-in for the Unity engine (UnityEngine): assets (TextAsset, Texture, Texture2D, RenderTexture) and Resources.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
    public enum TextureFormat {
        RGBA32 = 4,
        ARGB32 = 5
    }

    /// <summary>A text or binary file from Resources.</summary>
    public class TextAsset : Object {
        private readonly byte[] _bytes;

        internal TextAsset(string name, byte[] bytes) {
            this.name = name;
            _bytes = bytes;
        }

        /// <summary>The content as UTF-8 text (a byte order mark is dropped).</summary>
        public string text {
            get {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }

        public byte[] bytes {
            get { return _bytes; }
        }

        public override string ToString() {
            return text;
        }
    }

    /// <summary>Base of textures: a size, no pixels on screen.</summary>
    public class Texture : Object {
        protected int _width;
        protected int _height;

        public virtual int width {
            get { return _width; }
        }

        public virtual int height {
            get { return _height; }
        }
    }

    /// <summary>A texture with an RGBA pixel buffer in memory.</summary>
    public class Texture2D : Texture {
        private readonly byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
        }

        /// <summary>
        /// The format and mipChain arguments are ignored and every texture keeps four bytes a
        /// pixel; in Unity they set the texture's format and whether it gets mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
            _width = Math.Max(0, width);
            _height = Math.Max(0, height);
            pixels = new byte[_width * _height * 4];
        }

        /// <summary>
        /// This body is empty in this stub, whereas in Unity, Apply uploads the pixel changes made
        /// on the CPU to the graphics card.
        /// </summary>
        public void Apply() {
        }

        /// <summary>
        /// Copies the source rectangle of the active RenderTexture (or the screen) to (destX, destY);
        /// render targets hold no drawing here, so the copied pixels are transparent.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) {
            int srcW = RenderTexture.active != null ? RenderTexture.active.width : Screen.width;
            int srcH = RenderTexture.active != null ? RenderTexture.active.height : Screen.height;
            int x0 = Math.Max(0, (int)source.x), y0 = Math.Max(0, (int)source.y);
            int x1 = Math.Min(srcW, (int)(source.x + source.width)), y1 = Math.Min(srcH, (int)(source.y + source.height));
            for (int y = y0; y < y1; y++) {
                int ty = destY + (y - y0);
                if (ty < 0 || ty >= _height) {
                    continue;
                }
                for (int x = x0; x < x1; x++) {
                    int tx = destX + (x - x0);
                    if (tx >= 0 && tx < _width) {
                        Array.Clear(pixels, (ty * _width + tx) * 4, 4);
                    }
                }
            }
        }

        /// <summary>The pixels as a PNG file (8-bit RGBA).</summary>
        public byte[] EncodeToPNG() {
            using (var file = new MemoryStream()) {
                file.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                var header = new byte[13];
                WriteBigEndian(header, 0, (uint)_width);
                WriteBigEndian(header, 4, (uint)_height);
                header[8] = 8;  // bit depth
                header[9] = 6;  // colour type RGBA
                WriteChunk(file, "IHDR", header);
                using (var raw = new MemoryStream()) {
                    using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
                        int stride = _width * 4;
                        // PNG rows run top to bottom; Unity's row 0 is the bottom one.
                        for (int row = _height - 1; row >= 0; row--) {
                            z.WriteByte(0);
                            z.Write(pixels, row * stride, stride);
                        }
                    }
                    WriteChunk(file, "IDAT", raw.ToArray());
                }
                WriteChunk(file, "IEND", new byte[0]);
                return file.ToArray();
            }
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value) {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream output, string type, byte[] data) {
            var length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            output.Write(length, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            output.Write(typeBytes, 0, 4);
            output.Write(data, 0, data.Length);
            uint crc = Crc32(Crc32(0xFFFFFFFFu, typeBytes), data) ^ 0xFFFFFFFFu;
            var crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, crc);
            output.Write(crcBytes, 0, 4);
        }

        private static uint[] crcTable;

        private static uint Crc32(uint crc, byte[] data) {
            if (crcTable == null) {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++) {
                    uint c = n;
                    for (int k = 0; k < 8; k++) {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                crcTable = table;
            }
            foreach (byte b in data) {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
    }

    /// <summary>A render target of a given size.</summary>
    public class RenderTexture : Texture {
        /// <summary>The render target ReadPixels reads from; null means the screen.</summary>
        public static RenderTexture active { get; set; }

        /// <summary>
        /// The depth argument is ignored here; in Unity it sets the bits of the depth buffer the
        /// render texture gets.
        /// </summary>
        public RenderTexture(int width, int height, int depth) {
            _width = width;
            _height = height;
        }
    }

    /// <summary>
    /// Loads from the Resources folder next to the program (AppContext.BaseDirectory/Resources) by a
    /// path without extension, and prefabs registered with EngineLoop.RegisterPrefab.
    /// </summary>
    public static class Resources {
        private static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

        public static T Load<T>(string path) where T : Object {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance) {
            if (string.IsNullOrEmpty(path)) {
                return null;
            }
            GameObject prefab = EngineLoop.PrefabTemplate(path);
            if (prefab != null) {
                if (systemTypeInstance.IsInstanceOfType(prefab)) {
                    return prefab;
                }
                return typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.GetComponent(systemTypeInstance) : null;
            }
            string file = FindFile(path, systemTypeInstance);
            if (file == null) {
                return null;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            bool image = Array.IndexOf(imageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
            Object asset;
            if (image && !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) {
                asset = LoadImage(file);
            } else {
                asset = new TextAsset(name, File.ReadAllBytes(file));
            }
            asset.name = name;
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>Nothing is held, so this is done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets() {
            return new AsyncOperation();
        }

        private static string FindFile(string path, Type type) {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            string leaf = Path.GetFileName(full);
            if (!Directory.Exists(dir)) {
                return null;
            }
            string fallback = null;
            foreach (string f in Directory.GetFiles(dir)) {
                if (Path.GetFileNameWithoutExtension(f) != leaf || f.EndsWith(".meta", StringComparison.Ordinal)) {
                    continue;
                }
                bool image = Array.IndexOf(imageExtensions, Path.GetExtension(f).ToLowerInvariant()) >= 0;
                if (image == typeof(Texture).IsAssignableFrom(type) || type == typeof(Object)) {
                    return f;
                }
                fallback = fallback ?? f;
            }
            return fallback;
        }

        /// <summary>A blank texture of the image's size (read from a PNG header).</summary>
        private static Texture2D LoadImage(string file) {
            // Files that are not PNG, such as JPEG, keep this 1 x 1 size and no image is decoded,
            // whereas Unity imports the image with its real size and pixels.
            int w = 1, h = 1;
            byte[] head = new byte[24];
            using (FileStream s = File.OpenRead(file)) {
                if (s.Read(head, 0, 24) == 24 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G') {
                    w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
                    h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
                }
            }
            return new Texture2D(w, h);
        }
    }
}
