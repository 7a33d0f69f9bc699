using System.IO;
using UnityEngine;

/// <summary>
/// Loads assets bundled under Resources by their file name; the extension is dropped because
/// Resources paths have none.
/// </summary>
public class FileUtils : SingletonData<FileUtils>
{
    /// <summary>
    /// "TrashManObject.prefab" loads Resources path "TrashManObject". Null when nothing is there.
    /// </summary>
    public T LoadFromFile<T>(string path) where T : Object
    {
        string resourcePath = Path.ChangeExtension(path, null).Replace('\\', '/');
        T asset = Resources.Load<T>(resourcePath);
        if (asset == null)
        {
            Debug.LogError("FileUtils LoadFromFile not found " + path);
        }
        return asset;
    }
}
