/*
 * Splits a root config dictionary into three AdPropConfig objects under the keys "output",
 * "speedup" and "addGold", and keeps the root in Config.
 */
using System.Collections.Generic;

public class AdPropConfigGather {
    public Dictionary<string,object> Config { get; private set; }
    
    public AdPropConfig outputConfig;
    public AdPropConfig speedupConfig;
    public AdPropConfig addGoldConfig;

    public AdPropConfigGather() {
    }
    /// <summary>
    /// Each call replaces all three fields with new objects, so anything holding the earlier ones
    /// must read these fields again.
    /// </summary>
    public void reloadConfig(Dictionary<string,object> config) {
        Config = config;
        var outputDict = DictionaryConvert.dictionaryValue(config, "output");
        outputConfig = new AdPropConfig();
        outputConfig.reloadConfig(outputDict);
        
        var speedupDict = DictionaryConvert.dictionaryValue(config, "speedup");
        speedupConfig = new AdPropConfig();
        speedupConfig.reloadConfig(speedupDict);
        
        var addGoldDict = DictionaryConvert.dictionaryValue(config, "addGold");
        addGoldConfig = new AdPropConfig();
        addGoldConfig.reloadConfig(addGoldDict);
    }
}
