using System.Collections.Generic;

/// <summary>
/// One resource of resource.json's "config" section: its id and object key.
/// </summary>
public class ResourceConfig
{
    public Dictionary<string, object> Config { get; private set; }
    public int Id { get; private set; }
    public string Key { get; private set; }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        Config = config;
        Id = config.intValue("id");
        Key = config.stringValue("key");
    }
}
