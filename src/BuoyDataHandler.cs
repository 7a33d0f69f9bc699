using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blades: their configs (buoy.json, "buoys" in order) and the player's blade states, kept
/// per area (the table follows the scene prefix, e.g. "event1_buoy").
/// </summary>
public sealed class BuoyDataHandler : DataHandler<BuoyDataHandler>
{
    private Dictionary<int, BuoyConfig> _buoyConfigs;
    private List<BuoyConfig> _buoyConfigList;

    /// <summary>
    /// Blades by id.
    /// </summary>
    public Dictionary<int, BuoyData> buoyDatas { get; private set; }

    /// <summary>
    /// Blades in config order.
    /// </summary>
    public List<BuoyData> buoyDataList { get; private set; }

    public BuoyData[] buoyDataArray { get; private set; }

    protected override void OnInit()
    {
        _configRelativeURL = "buoy.json";
        _tableName = "buoy";
        hasTableExtraPrefix = true;

        _buoyConfigs = new Dictionary<int, BuoyConfig>();
        _buoyConfigList = new List<BuoyConfig>();
        buoyDatas = new Dictionary<int, BuoyData>();
        buoyDataList = new List<BuoyData>();
        buoyDataArray = new BuoyData[0];
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _buoyConfigs.Clear();
        _buoyConfigList.Clear();
        foreach (object item in _config.listValue("buoys"))
        {
            BuoyConfig config = new BuoyConfig(item.toDictionary());
            _buoyConfigs[config.id] = config;
            _buoyConfigList.Add(config);
        }
    }

    /// <summary>
    /// Saved blades whose id is no longer configured are dropped; configured blades with no saved
    /// state start from their config (the first one Unlocking, the others Lock).
    /// </summary>
    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        Dictionary<int, Dictionary<string, object>> saved = new Dictionary<int, Dictionary<string, object>>();
        List<object> list = _userData.listValue("list");
        if (list != null)
        {
            foreach (object item in list)
            {
                Dictionary<string, object> dictionary = item.toDictionary();
                saved[dictionary.intValue("id")] = dictionary;
            }
        }

        buoyDatas.Clear();
        buoyDataList.Clear();
        foreach (BuoyConfig config in _buoyConfigList)
        {
            BuoyData buoyData = new BuoyData();
            Dictionary<string, object> dictionary;
            if (saved.TryGetValue(config.id, out dictionary))
            {
                buoyData.reloadDataByData(dictionary, _buoyConfigs);
            }
            else
            {
                buoyData.reloadDataByConfig(config);
            }
            buoyDatas[buoyData.id] = buoyData;
            buoyDataList.Add(buoyData);
        }
        buoyDataArray = buoyDataList.ToArray();

        cacheUserData();
    }

    public override void SaveCacheData()
    {
        cacheUserData();
        base.SaveCacheData();
    }

    private void cacheUserData()
    {
        List<object> list = new List<object>();
        foreach (BuoyData buoyData in buoyDataList)
        {
            list.Add(buoyData.toDictionary());
        }
        _userData["list"] = list;
    }
}
