using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of every config module: one shared instance, a config file under Resources/Config read as
/// JSON into _config or, with isProtobuf, handed over as bytes to OnLoadConfig.
/// </summary>
/// <remarks>
/// Prefix rule: the scene prefix is SettingManager's current scene name followed by "_", and
/// nothing for the "main" scene. With hasConfigExtraPrefix the config
/// "adProp.json" is read as "event1_adProp.json" in scene "event1", falling back to
/// "adProp.json" when the scene has no file of its own.
/// </remarks>
public class ConfigHandler<T> : IConfigHandler where T : ConfigHandler<T>, new()
{
    public const string ConfigFolder = "Config/";

    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                _instance.OnInit();
            }
            return _instance;
        }
    }

    /// <summary>
    /// File name of the config under Resources/Config, extension included; null means no config.
    /// </summary>
    protected string _configRelativeURL;
    protected bool isProtobuf;
    protected bool hasConfigExtraPrefix;
    protected Dictionary<string, object> _config = new Dictionary<string, object>();

    public bool loadAsync { get; set; }
    public bool configLoaded { get; set; }

    protected virtual void OnInit()
    {
    }

    /// <summary>
    /// Loads at once (loadAsync only tells callers they may poll configLoaded).
    /// </summary>
    public virtual void LoadConfig()
    {
        configLoaded = false;

        if (string.IsNullOrEmpty(_configRelativeURL))
        {
            configLoaded = true;
            return;
        }

        TextAsset textAsset = LoadConfigAsset();
        if (!isProtobuf)
        {
            _config = JsonUtils.ParseDictionary(textAsset.text);
        }

        OnLoadConfig(textAsset);
        configLoaded = true;
    }

    protected virtual void OnLoadConfig(TextAsset textAsset)
    {
    }

    public virtual void ChangeLanguage()
    {
    }

    public virtual void RemoveDelegate()
    {
    }

    /// <summary>
    /// Reloads the config when it follows the scene prefix.
    /// </summary>
    public virtual void ReloadConfigByPrefix()
    {
        if (hasConfigExtraPrefix)
        {
            LoadConfig();
        }
    }

    /// <summary>
    /// "" for the main scene, else the current scene name and "_", e.g. "event1_".
    /// </summary>
    public static string ScenePrefix
    {
        get
        {
            string sceneName = SingletonData<SettingManager>.Instance.currentSceneName;
            if (sceneName == EduScene.Main)
            {
                return string.Empty;
            }
            return sceneName + "_";
        }
    }

    private TextAsset LoadConfigAsset()
    {
        string name = Path.GetFileNameWithoutExtension(_configRelativeURL);
        TextAsset textAsset = null;
        string prefix = hasConfigExtraPrefix ? ScenePrefix : string.Empty;
        if (prefix.Length > 0)
        {
            textAsset = Resources.Load<TextAsset>(ConfigFolder + prefix + name);
        }
        if (textAsset == null)
        {
            textAsset = Resources.Load<TextAsset>(ConfigFolder + name);
        }
        return textAsset;
    }
}
