using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using FairyGUI;
using UnityEngine;

namespace GameHTTP
{
    /// <summary>
    /// Loads an image from a file:// path or a loopback http address and hands a Texture2D of its
    /// size to the callback on the main thread: null when it cannot be read, and 8 x 8 (Unity's
    /// question-mark texture) when the data is not a PNG or JPEG image.
    /// </summary>
    public static class WWWLoadTextureHelper
    {
        static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(HTTPRequest.RequestTimeout) };

        public static void LoadTexture(string url, Action<object> callback)
        {
            Task<byte[]> task = ReadBytes(url);
            TimerCallback checkLoaded = null;
            checkLoaded = (object param) =>
            {
                if (!task.IsCompleted)
                {
                    return;
                }
                Timers.inst.Remove(checkLoaded);
                Texture2D texture = null;
                if (task.IsFaulted)
                {
                    Debug.LogWarning(string.Format("WWWLoadTextureHelper {0} failed: {1}", url, task.Exception.GetBaseException().Message));
                }
                else
                {
                    texture = ToTexture(task.Result);
                }
                callback(texture);
            };
            Timers.inst.AddUpdate(checkLoaded);
        }

        /// <summary>
        /// Only this machine is asked: other hosts fail like an unreachable one.
        /// </summary>
        static async Task<byte[]> ReadBytes(string url)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
            {
                return await File.ReadAllBytesAsync(uri.LocalPath).ConfigureAwait(false);
            }
            if ((uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) && uri.IsLoopback)
            {
                return await _httpClient.GetByteArrayAsync(uri).ConfigureAwait(false);
            }
            throw new NotSupportedException("only file:// and loopback addresses are loaded: " + url);
        }

        static Texture2D ToTexture(byte[] bytes)
        {
            int width;
            int height;
            if (!ReadPngSize(bytes, out width, out height) && !ReadJpegSize(bytes, out width, out height))
            {
                width = 8;
                height = 8;
            }
            return new Texture2D(width, height);
        }

        /// <summary>
        /// Width and height are the first two big-endian ints of the IHDR chunk.
        /// </summary>
        static bool ReadPngSize(byte[] bytes, out int width, out int height)
        {
            width = 0;
            height = 0;
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (bytes.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (bytes[i] != signature[i])
                {
                    return false;
                }
            }
            width = ReadBigEndian(bytes, 16, 4);
            height = ReadBigEndian(bytes, 20, 4);
            return width > 0 && height > 0;
        }

        /// <summary>
        /// Walks the JPEG segments to a start-of-frame (0xC0 to 0xCF but C4, C8, CC), which holds
        /// height then width.
        /// </summary>
        static bool ReadJpegSize(byte[] bytes, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (bytes.Length < 4 || bytes[0] != 0xFF || bytes[1] != 0xD8)
            {
                return false;
            }
            int pos = 2;
            while (pos + 9 < bytes.Length && bytes[pos] == 0xFF)
            {
                byte marker = bytes[pos + 1];
                int length = ReadBigEndian(bytes, pos + 2, 2);
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = ReadBigEndian(bytes, pos + 5, 2);
                    width = ReadBigEndian(bytes, pos + 7, 2);
                    return width > 0 && height > 0;
                }
                pos += 2 + length;
            }
            return false;
        }

        static int ReadBigEndian(byte[] bytes, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | bytes[offset + i];
            }
            return value;
        }
    }
}
