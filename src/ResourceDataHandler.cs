/*
 * Builds a ResourceConfig and a ResourceData for each id under the JSON config's "config" section.
 * On load, each resource takes its saved dictionary from user data "main" if there is one.
 * Otherwise it takes the matching initData.main entry, and failing that a record holding only its
 * id. Saving writes every resource's Data back under "main", keyed by id string. Queries find a
 * resource by int id and hand the work to it.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class ResourceDataHandler : DataHandler<ResourceDataHandler>
{
    public const string WebSocketModuleResource = "Resource";

    private Dictionary<int, ResourceConfig> _resourceConfigs;
    private Dictionary<int, ResourceData> _resourceDatas;

    public Dictionary<int, ResourceData> resourceDatas
    {
        get
        {
            return _resourceDatas;
        }
    }

    protected override void OnInit()
    {
        _resourceConfigs = new Dictionary<int, ResourceConfig>();
        _resourceDatas = new Dictionary<int, ResourceData>();

        _configRelativeURL = "resource.json";
        _tableName = "resource";
    }

    public override void CleanCacheData()
    {
        _resourceDatas.Clear();

        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("resource");
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        // Clearing before refilling keeps a config reload from repeating keys in Add.
        _resourceConfigs.Clear();

        Dictionary<string, object> configDictionary = DictionaryConvert.dictionaryValue<string, object>(_config, "config");
        foreach (KeyValuePair<string, object> pair in configDictionary)
        {
            ResourceConfig rConfig = new ResourceConfig();

            // Add throws if two config keys convert to the same int.
            _resourceConfigs.Add(ObjectConvert.toInt(pair.Key), rConfig);
            rConfig.ReloadConfig(ObjectConvert.toDictionary(pair.Value));
        }
    }

    protected override void OnLoadUserData()
    {
        Dictionary<string, object> configDictionary = DictionaryConvert.dictionaryValue<string, object>(_config, "config");
        Dictionary<string, object> userDictionary = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");

        foreach (KeyValuePair<string, object> pair in configDictionary)
        {
            ResourceData rData = new ResourceData();

            // This dictionary is not cleared here, so CleanCacheData must run before a second
            // load, or Add throws on the repeated id.
            _resourceDatas.Add(ObjectConvert.toInt(pair.Key), rData);

            object userData = null;
            if(userDictionary != null && userDictionary.TryGetValue(pair.Key, out userData))
            {
                rData.ReloadData(ObjectConvert.toDictionary(userData));
            }
            else
            {
                Dictionary<string, object> initDictionary = DictionaryConvert.dictionaryValue<string, object>(
                    DictionaryConvert.dictionaryValue<string, object>(_config, "initData"), "main");

                Dictionary<string, object> dictData = DictionaryConvert.dictionaryValue<string, object>(initDictionary, pair.Key);
                // Example: config id "5" with no initData entry gets the record {"id": "5"}, with
                // the id kept as the string key.
                if (dictData == null)
                {
                    dictData = new Dictionary<string, object> 
                    {
                        {"id",pair.Key}
                    };
                }
                rData.ReloadData(dictData);
            }
        }
    }

    public override void SaveCacheData()
    {
        Dictionary<string, object> userDictionary = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
        if (userDictionary == null)
        {
            // Creates "main" when the user data lacks it, so a first save still has somewhere to
            // write.
            userDictionary = new Dictionary<string, object>();
            _userData["main"] = userDictionary;
        }
            

        foreach (KeyValuePair<int, ResourceData> pair in _resourceDatas)
        {
            // Each resource's entry is replaced by its current Data; ids not in _resourceDatas
            // keep their old entries.
            userDictionary[pair.Key.ToString()] = pair.Value.Data;
        }
        base.SaveCacheData();
    }

    public ResourceConfig GetCacheConfig(int id)
    {
        return DictionaryConvert.objectValue<int, ResourceConfig>(_resourceConfigs, id);
    }

    public ResourceData GetCacheData(int id)
    {
        return DictionaryConvert.objectValue<int, ResourceData>(_resourceDatas, id);
    }

    public bool CheckEnough(int id, double cost)
    {
        // The id must belong to a loaded resource; the looked-up ResourceData is used directly.
        ResourceData rData = GetCacheData(id);
        return rData.CheckEnough(cost);
    }

    public double GetLackCount(int id, double cost)
    {
        ResourceData rData = GetCacheData(id);
        return rData.GetLackCount(cost);
    }

    public void resetResource(int id)
    {
        // Replaces the resource's current values with its initData.main entry for this id.
        ResourceData rData = GetCacheData(id);

        Dictionary<string, object> initDictionary = DictionaryConvert.dictionaryValue<string, object>(
                    DictionaryConvert.dictionaryValue<string, object>(_config, "initData"), "main");
        Dictionary<string, object> dictData = DictionaryConvert.dictionaryValue<string, object>(initDictionary, id.ToString());
        rData.ReloadData(dictData);
    }
}
