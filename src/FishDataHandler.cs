/*
 * Parses the "fish" section of a JSON config into a FishConfig. It rebuilds FishData from the
 * saved "fish" entry against that config and writes FishData's dictionary back into user data, so
 * the entry exists even on first load.
 */
using UnityEngine;

public sealed class FishDataHandler : DataHandler<FishDataHandler>
{
    public FishData fishData;
    public FishConfig fishConfig;

    protected override void OnInit()
    {
        _configRelativeURL = "fish.json";
        _tableName = "fish";
        hasTableExtraPrefix = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        fishConfig = new FishConfig(_config.dictionaryValue("fish"));
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();
        fishData = new FishData();
        fishData.reloadData(_userData.dictionaryValue("fish"), fishConfig);
        _userData["fish"] = fishData.toDictionary();
    }

    public override void SaveCacheData()
    {
        fishData.toDictionary();
        base.SaveCacheData();
    }
}
