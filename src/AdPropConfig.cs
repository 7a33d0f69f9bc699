/*
 * Holds one ad prop's settings from a string-keyed dictionary: an id compared with the three
 * constants below, two timing values, and two AdPropExtend blocks read from the "notAd" and "ad"
 * keys.
 */
using System.Collections.Generic;

public class AdPropConfig {
    public const int OutputId = 1;
    public const int SpeedupId = 2;
    /// <summary>
    /// AdPropUIData compares id with AddGold to hold that prop back until a buoy is unlocked.
    /// </summary>
    public const int AddGold = 3;
    
    public Dictionary<string,object> config;

    public AdPropExtend notAd;
    public AdPropExtend ad;
    public int id;
    /// <summary>
    /// AdPropUIData adds interval to NTPManger time to set when the prop may appear, and uses
    /// stayTime as the length of its stay.
    /// </summary>
    public float interval;
    public float stayTime;

    public AdPropConfig() {
    }
    /// <summary>
    /// Each call builds new AdPropExtend instances, so references taken earlier keep the old
    /// values.
    /// </summary>
    public void reloadConfig(Dictionary<string,object> config) {
        this.config = config;
        id = DictionaryConvert.intValue(this.config, "id");
        var notAdDict = DictionaryConvert.dictionaryValue(this.config, "notAd");
        notAd = new AdPropExtend();
        notAd.reloadConfig(notAdDict);
        var adDict = DictionaryConvert.dictionaryValue(this.config, "ad");
        ad = new AdPropExtend();
        ad.reloadConfig(adDict);
        interval = DictionaryConvert.floatValue(this.config, "interval");
        stayTime = DictionaryConvert.floatValue(this.config, "stayTime");
    }
}
