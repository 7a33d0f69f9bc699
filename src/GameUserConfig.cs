/*
 * Stores the user-level config: the raw dictionary, its merged "levels" section and the maximum
 * level.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUserConfig
{
    public int MaxUserLevel { get; private set; }
    public Dictionary<string, object> LevelsConfig = new Dictionary<string, object>();

    public Dictionary<string, object> Config;

    
    public void ReloadConfig(Dictionary<string, object> config)
    {
        // Empty input leaves the earlier config and the earlier MaxUserLevel in place.
        if (config.isEmpty())
            return;

        Config = config;
        var levels = Config.dictionaryValue("levels");
        // Levels are merged in, so level keys from earlier loads stay when a new config leaves
        // them out.
        LevelsConfig.addEntriesFromDictionary(levels);

        MaxUserLevel = 100;
    }
}
