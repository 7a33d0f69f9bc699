using System.Collections.Generic;

/// <summary>
/// Offline earnings settings: time away is counted up to maxTime seconds, paid silently below
/// minTime, and the reward window pays adsRate or gemRate times the amount.
/// </summary>
public class OfflineConfig
{
    public int minTime { get; private set; }
    public int maxTime { get; private set; }
    public float adsRate { get; private set; }
    public float gemRate { get; private set; }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        minTime = config.intValue("minTime");
        maxTime = config.intValue("maxTime");
        adsRate = config.floatValue("adsRate", 1f);
        gemRate = config.floatValue("gemRate", 1f);
    }
}
