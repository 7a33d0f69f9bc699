/*
 * Tracks the player's level and experience on top of PlayerData. ReloadData reads "level" and
 * "exp" from the merged data. addExp and addLevel change the fields and _data together.
 * toDictionary exports both values through cacheData, and MaxUserLevel comes from the
 * GameUserConfig that ReloadConfig creates.
 */
using System.Collections.Generic;

public class GameUserData : PlayerData, IReloadData
{
    public GameUserConfig Config;
    public Dictionary<string, object> cacheData = new Dictionary<string, object>();
    Dictionary<int, double> _levelExps = new Dictionary<int, double>();

    public double exp { get; private set; }

    public bool needUpgradeLevel 
    {
        // Every level needs 100 exp. At level 5 with exp 100 this is true, unless level 5 is
        // already MaxUserLevel.
        get { return exp >= getLevelExp(userLevel) && userLevel < MaxUserLevel; } 
    }

    /// <summary>
    /// ReloadConfig must run before this is read, or Config is null.
    /// </summary>
    public int MaxUserLevel { get { return Config.MaxUserLevel; } }

    public override void initCacheData() 
    {
        base.initCacheData();
        _levelExps.Clear();
        cacheData.Clear();
    }


    public override void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }

        _data.addEntriesFromDictionary(data);
        // Only "level" is read here, and the base "userLevel" fallback is not called.
        userLevel = _data.intValue("level");
        exp = _data.doubleValue("exp");
    }

    public  void ReloadConfig(Dictionary<string, object> config)
    {
        if (Config == null)
        {
            Config = new GameUserConfig();
        }

        Config.ReloadConfig(config);
    }


    public double getLevelExp(int level)
    {
        return 100;
    }

    public void addExp(double exp)
    {
        this.exp += exp;
        _data["exp"] = this.exp;
    }

    public void addLevel()
    {
        // Exp is reset to zero instead of carrying the surplus: at 130 exp, the new level starts
        // at 0.
        userLevel++;
        exp = 0;
        _data["exp"] = exp;
        _data["level"] = userLevel;
    }

    public Dictionary<string, object> toDictionary()
    {
        // The same cacheData instance is returned each time, so callers share it, and
        // initCacheData clears it.
        cacheData["exp"] = exp;
        cacheData["level"] = userLevel;
        return cacheData;
    }

}
