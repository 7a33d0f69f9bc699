using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Textures loaded from files on this machine (file:// URLs or plain paths), cached by URL.
/// </summary>
public class CacheUtils : SingletonData<CacheUtils>
{
    private readonly Dictionary<string, Texture2D> _imageTextures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// The cached texture for the URL, else the file read now; null when there is no such file.
    /// </summary>
    public Texture2D AddImageTexture(string url)
    {
        Texture2D texture;
        if (_imageTextures.TryGetValue(url, out texture))
        {
            return texture;
        }

        texture = LoadImageFile(url);
        if (texture != null)
        {
            _imageTextures[url] = texture;
        }
        return texture;
    }

    public void SetImageTexture(string url, Texture2D texture)
    {
        _imageTextures[url] = texture;
    }

    /// <summary>
    /// Reads the size from the PNG header; the texture itself holds no pixels.
    /// </summary>
    private static Texture2D LoadImageFile(string url)
    {
        string path = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring("file://".Length) : url;
        if (!File.Exists(path))
        {
            return null;
        }

        byte[] head = new byte[24];
        int width = 1;
        int height = 1;
        using (FileStream stream = File.OpenRead(path))
        {
            if (stream.Read(head, 0, head.Length) == head.Length && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
            {
                width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
                height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
            }
        }

        Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
        texture.name = Path.GetFileNameWithoutExtension(path);
        return texture;
    }
}
