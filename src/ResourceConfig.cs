using System.Collections.Generic;

/// <summary>
/// One resource of resource.json's "config" section. Nothing reads a resource's config, so it
/// keeps none.
/// </summary>
public class ResourceConfig
{
    public void ReloadConfig(Dictionary<string, object> config)
    {
    }
}
