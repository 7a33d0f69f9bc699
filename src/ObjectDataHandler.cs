using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every game object's config (object.bytes), found by key or by type and id.
/// </summary>
public sealed class ObjectDataHandler : ConfigHandler<ObjectDataHandler>
{
    private ObjectConfigRoot _configRoot;
    private Dictionary<string, ObjectConfig> _objectConfigs;

    /// <summary>
    /// The configs of one type by id, built on first lookup of that type.
    /// </summary>
    private Dictionary<string, Dictionary<int, ObjectConfig>> _typeConfigs;

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "object.bytes";

        _objectConfigs = new Dictionary<string, ObjectConfig>();
        _typeConfigs = new Dictionary<string, Dictionary<int, ObjectConfig>>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _configRoot = ObjectConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _objectConfigs.Clear();
        _typeConfigs.Clear();
        foreach (ObjectConfig config in _configRoot.Objects)
        {
            _objectConfigs[config.Key] = config;
        }
    }

    /// <summary>
    /// Null for an unknown key.
    /// </summary>
    public ObjectConfig GetObjectConfig(string key)
    {
        return _objectConfigs.objectValue(key, null);
    }

    /// <summary>
    /// The config of that type with that id, e.g. ("event", 0) is the "main" area; null if none.
    /// </summary>
    public ObjectConfig GetObjectConfig(string type, int id)
    {
        Dictionary<int, ObjectConfig> configs;
        if (!_typeConfigs.TryGetValue(type, out configs))
        {
            configs = new Dictionary<int, ObjectConfig>();
            foreach (ObjectConfig config in _objectConfigs.Values)
            {
                if (config.Type == type)
                {
                    configs[config.Id] = config;
                }
            }
            _typeConfigs[type] = configs;
        }
        return configs.objectValue(id, null);
    }

    /// <summary>
    /// Drops the lookup built for the type; the next lookup rebuilds it.
    /// </summary>
    public void CleanDataByType(string type)
    {
        _typeConfigs.Remove(type);
    }
}
