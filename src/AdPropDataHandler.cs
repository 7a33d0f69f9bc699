/*
 * Keeps the gold and speed-up multipliers granted by ad props, each with its expiry time, and the
 * parsed ad-prop config. OnInit names the "adProp.json" config and the "adProp" table.
 * OnLoadConfig builds an AdPropConfigGather from the config's "config" section. OnLoadUserData
 * copies the four values from _userData into public fields, which act as the working copy. Callers
 * change the fields, and SaveCacheData writes them back before the base save runs.
 */
using UnityEngine;

public class AdPropDataHandler : DataHandler<AdPropDataHandler>
{
    private AdPropConfigGather _adPropConfigGather;
    public double goldMultipleExpiredTime;
    public float goldMultiple;
    public double speedupMultipleExpiredTime;
    public float speedupMultiple;

    protected override void OnInit()
    {
        _configRelativeURL = "adProp.json";
        _tableName = "adProp";
        hasTableExtraPrefix = true;
        hasConfigExtraPrefix = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _adPropConfigGather = new AdPropConfigGather();
        // base.OnLoadConfig runs first, and only then is the "config" section read from _config
        // and handed to a new gather object, replacing any earlier one.
        _adPropConfigGather.reloadConfig(_config.dictionaryValue("config"));
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        goldMultipleExpiredTime = _userData.doubleValue("goldMultipleExpiredTime");
        goldMultiple = _userData.floatValue("goldMultiple");
        speedupMultipleExpiredTime = _userData.doubleValue("speedupMultipleExpiredTime");
        speedupMultiple = _userData.floatValue("speedupMultiple");
    }

    public override void CleanCacheData()
    {
        // Only the in-memory fields are zeroed and _userData is left as it is, so a SaveCacheData
        // call afterwards would write the zeros out.
        goldMultipleExpiredTime = 0.0f;
        goldMultiple = 0.0f;
        speedupMultipleExpiredTime = 0.0f;
        speedupMultiple = 0.0f;
    }

    public override void SaveCacheData()
    {
        // The fields are copied into _userData before base.SaveCacheData, so whatever the base
        // save does with _userData sees the current values.
        _userData["goldMultipleExpiredTime"] = goldMultipleExpiredTime;
        _userData["goldMultiple"] = goldMultiple;
        _userData["speedupMultipleExpiredTime"] = speedupMultipleExpiredTime;
        _userData["speedupMultiple"] = speedupMultiple;

        base.SaveCacheData();
    }

    public AdPropConfigGather adPropConfig
    {
        get
        {
            return _adPropConfigGather;
        }
    }
}
