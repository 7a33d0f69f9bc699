/*
 * Holds a player's level over merged server data. The level is read from "userLevel", then from
 * "level", then defaults to 0. initCacheData clears the merged data.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : IReloadData
{
    protected Dictionary<string, object> _data = new Dictionary<string, object>();
    public Dictionary<string, object> Data { get { return _data; } }
    public int userLevel { get; protected set; }

    public virtual void initCacheData()
    {
        _data.Clear();
    }

    public virtual void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }

        _data.addEntriesFromDictionary(data);

        userLevel = _data.intValue("userLevel", _data.intValue("level", 0));
    }
}
