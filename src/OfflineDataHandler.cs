/*
 * Loads offline.json into an OfflineConfig, exposed read-only through offlineConfig. Loading and
 * saving user data are left to the base class, and clearing the cache does nothing. The gold
 * fields and resourceGoldKey are public state that this class never sets.
 */
using UnityEngine;

public sealed class OfflineDataHandler : DataHandler<OfflineDataHandler>
{
    private OfflineConfig _offlineConfig;

    public OfflineConfig offlineConfig
    {
        get
        {
            return _offlineConfig;
        }
    }
	
    protected override void OnInit()
    {
        _configRelativeURL = "offline.json";
        _tableName = "offline";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _offlineConfig = new OfflineConfig();
        _offlineConfig.ReloadConfig(_config);
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();
    }

    public override void CleanCacheData()
    {
    }

    public override void SaveCacheData()
    {
        base.SaveCacheData();
    }

	public double originOfflineAddGold;
	public double offlineAddGold;

    public int resourceGoldKey;
}
