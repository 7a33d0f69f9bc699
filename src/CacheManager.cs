using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Counts who uses each FairyGUI package: the first AddPackage loads it, the last RemovePackage
/// unloads it. Also hands out the avatar texture cache entries.
/// </summary>
public class CacheManager : SingletonData<CacheManager>
{
    private static readonly Dictionary<string, int> _packageCounts = new Dictionary<string, int>();

    public static void AddPackage(string name)
    {
        AddPackage(name, null);
    }

    /// <summary>
    /// Packages load at once here, so the callback runs before this returns.
    /// </summary>
    public static void AddPackage(string name, Action<Object> callback)
    {
        int count;
        _packageCounts.TryGetValue(name, out count);
        if (count == 0)
        {
            UIPackage.AddPackage(name);
        }
        _packageCounts[name] = count + 1;

        if (callback != null)
        {
            callback(null);
        }
    }

    /// <summary>
    /// A name that was never added is ignored.
    /// </summary>
    public static void RemovePackage(string name)
    {
        int count;
        if (!_packageCounts.TryGetValue(name, out count))
        {
            return;
        }

        if (count <= 1)
        {
            _packageCounts.Remove(name);
            UIPackage.RemovePackage(name);
        }
        else
        {
            _packageCounts[name] = count - 1;
        }
    }

    /// <summary>
    /// The cache entry of an avatar file URL ("file://" + path).
    /// </summary>
    public static AvatarTexture AddAvatarTexture(string url)
    {
        return new AvatarTexture(url);
    }

    /// <summary>
    /// Package texts are applied when a package loads, so every package still in use is loaded
    /// again to pick up the current language.
    /// </summary>
    public void CleanLanguageCaches()
    {
        foreach (string name in new List<string>(_packageCounts.Keys))
        {
            UIPackage.RemovePackage(name);
            UIPackage.AddPackage(name);
        }
    }
}

/// <summary>
/// A cached avatar: Texture is the cached texture, or the image file at the URL, or null.
/// </summary>
public class AvatarTexture
{
    private readonly string _url;

    public AvatarTexture(string url)
    {
        _url = url;
    }

    public Texture2D Texture
    {
        get { return SingletonData<CacheUtils>.Instance.AddImageTexture(_url); }
    }

    public void SaveTexture(Texture2D texture)
    {
        SingletonData<CacheUtils>.Instance.SetImageTexture(_url, texture);
    }
}
