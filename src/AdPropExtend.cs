/*
 * Reads two floats, duration and extra, from one nested dictionary of an AdPropConfig and keeps
 * that dictionary.
 */
using System.Collections.Generic;

public class AdPropExtend {
    public float duration;
    public float extra;
    public Dictionary<string, object> config;
    public AdPropExtend() {
    }
    public void reloadConfig(Dictionary<string,object> config) {
        this.config = config;
        duration = DictionaryConvert.floatValue(config,"duration");
        extra = DictionaryConvert.floatValue(config,"extra");
    }
}
