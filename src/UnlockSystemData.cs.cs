/*
 * Holds unlock state as a tree. ReloadData merges the data, and each entry becomes or updates a
 * child whose IsUnlocked comes from the entry's value read as a bool, with false as the default.
 * toObject turns a node back into saveable data: a bool for a System node, the raw dictionary for
 * a parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockSystemData 
{
    private Dictionary<string, object> _data;
    public Dictionary<string, object> Data { get { return _data; } }
    public string System { get; set; }

    public bool IsUnlocked { get; private set; }

    public Dictionary<string, UnlockSystemData> _childSystems;

    public void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }

        // The dictionaries are created on first use. Merging means keys from earlier loads
        // persist.
        _data = _data ?? new Dictionary<string, object>();
        _data.addEntriesFromDictionary(data);
       
        _childSystems = _childSystems ?? new Dictionary<string, UnlockSystemData>();
        // The loop covers the whole merged _data, not just the new entries, so every child is
        // refreshed on each reload.
        foreach (var keyValue in _data)
        {
            // Existing children are reused rather than replaced, so references to them held
            // elsewhere stay valid.
            var childSystem = GetChildSystem(keyValue.Key);
            if (childSystem == null)
            {
                childSystem = new UnlockSystemData();
                childSystem.System = keyValue.Key;

                _childSystems.Add(keyValue.Key, childSystem);
            }
            childSystem.ReloadUnlocked(keyValue.Value.toBool(false));
        }
    }

    public UnlockSystemData GetChildSystem(string key)
    {
        return _childSystems.objectValue(key, null);
    }

    public void ReloadUnlocked(bool isUnlocked)
    {
        IsUnlocked = isUnlocked;
    }

    public object toObject(UnlockSystemType type)
    {
        // A parent returns its raw merged Data, so changes made through a child's ReloadUnlocked
        // do not show up in it.
        if (type == UnlockSystemType.System)
        {
            return IsUnlocked;
        }

        return Data;
    }
}
