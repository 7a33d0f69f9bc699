/*
 * Loads a fixed list of UI packages through CacheManager, either all at once or with one callback
 * per package, and calls the supplied callback once every package has reported in. RemovePackage
 * releases the same list.
 */
using FairyGUI;
using UnityEngine;

class BaseUISource : IUISource
{
    private bool _loaded;
    private bool _synced;
    private string[] _packages;
    private UILoadCallback _callback;
    private int _packageLoadedCount;

    public BaseUISource(bool synced, params string[] packages)
    {
        _synced = synced;
        _packages = packages;
    }

    public string fileName { get; set; }

    public bool loaded
    {
        get { return _loaded; }
    }

    public void Load(UILoadCallback callback)
    {
        // Load resets the flag, the callback and the counter, so a repeated Load counts from zero
        // again.
        _loaded = false;
        _callback = callback;
        _packageLoadedCount = 0;

        if (_synced)
        {
            for (int i = 0; i < _packages.Length; i++)
            {
                CacheManager.AddPackage(_packages[i]);
            }

            _loaded = true;
            _callback();
        }
        else
        {
            for (int i = 0; i < _packages.Length; i++)
            {
                CacheManager.AddPackage(_packages[i], PackageLoadCallback);
            }
        }
    }

    void PackageLoadCallback(Object asset)
    {
        // Each asynchronous package completion raises the counter by one. The callback fires when
        // the counter reaches the package count, for example on the third completion of three.
        _packageLoadedCount++;
        if (_packageLoadedCount >= _packages.Length)
        {
            _loaded = true;
            _callback();
        }
    }

    public void RemovePackage()
    {
        for (int i = 0; i < _packages.Length; i++)
        {
            CacheManager.RemovePackage(_packages[i]);
        }
    }
}
