using System.Collections.Generic;

/// <summary>
/// The amount held of one resource: gold (id 1, or 2 + event id for an event's own gold) or gems
/// (id 2). Saved by ResourceDataHandler as {"id", "count"} under its id.
/// </summary>
public class ResourceData : IObjectCount, IReloadData
{
    public const int IdGold = 1;
    public const int IdGem = 2;

    /// <summary>
    /// Reused by Data, so every returned dictionary is this same instance.
    /// </summary>
    Dictionary<string, object> _cacheData;

    public ResourceData()
    {
        _cacheData = new Dictionary<string, object>();
    }

    public int id { get; private set; }

    public double count { get; private set; }

    public ObjectConfig GetObjectData
    {
        get
        {
            return ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", id);
        }
    }

    public Dictionary<string, object> Data
    {
        get
        {
            _cacheData["id"] = id;
            _cacheData["count"] = count;
            return _cacheData;
        }
    }

    /// <summary>
    /// A record holding only the id (a resource the player never had) starts at count 0.
    /// </summary>
    public void ReloadData(Dictionary<string, object> data)
    {
        id = DictionaryConvert.intValue(data, "id");
        count = DictionaryConvert.doubleValue(data, "count");
    }

    public void ReloadCount(double count)
    {
        this.count = count;
    }

    public bool CheckEnough(double cost)
    {
        return count >= cost;
    }

    /// <summary>
    /// What is missing to pay cost, 0 when enough: count 30 and cost 100 give 70.
    /// </summary>
    public double GetLackCount(double cost)
    {
        return cost > count ? cost - count : 0;
    }
}
