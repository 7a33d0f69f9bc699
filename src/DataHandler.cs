using System.Collections.Generic;

/// <summary>
/// A config module that also keeps the player's data: _userData is read from the local DB table
/// named _tableName (with the scene prefix when hasTableExtraPrefix, e.g. "event1_fish") and saved
/// back to the table it was read from.
/// </summary>
/// <remarks>
/// A player with nothing saved starts from a copy of the config's "initData" section when the
/// config has one, else from empty data.
/// </remarks>
public class DataHandler<T> : ConfigHandler<T>, IDataHandler where T : DataHandler<T>, new()
{
    protected string _tableName;
    protected bool hasTableExtraPrefix;
    protected Dictionary<string, object> _userData = new Dictionary<string, object>();

    /// <summary>
    /// The table the current _userData was read from; saves go there.
    /// </summary>
    private string _loadedTableName;

    private string currentTableName
    {
        get
        {
            if (string.IsNullOrEmpty(_tableName))
            {
                return null;
            }
            return hasTableExtraPrefix ? ScenePrefix + _tableName : _tableName;
        }
    }

    public void LoadUserData()
    {
        _loadedTableName = currentTableName;
        _userData = new Dictionary<string, object>();
        if (_loadedTableName != null)
        {
            _userData = DBUtils.Load(_loadedTableName);
        }

        if (_userData.Count == 0)
        {
            Dictionary<string, object> initData = _config.dictionaryValue("initData");
            if (initData != null)
            {
                _userData = JsonUtils.ParseDictionary(JsonUtils.ToJson(initData));
            }
        }

        OnLoadUserData();
    }

    protected virtual void OnLoadUserData()
    {
    }

    /// <summary>
    /// Clears what the handler built from its data, then loads it again from the DB.
    /// </summary>
    public virtual void ReloadUserData()
    {
        CleanCacheData();
        LoadUserData();
    }

    public virtual void CleanCacheData()
    {
    }

    /// <summary>
    /// Handlers put their live state into _userData before calling this.
    /// </summary>
    public virtual void SaveCacheData()
    {
        SaveUserData();
    }

    public void SaveUserData()
    {
        string tableName = _loadedTableName ?? currentTableName;
        if (tableName == null)
        {
            return;
        }
        DBUtils.Save(tableName, _userData);
    }

    public void SetUserData(string key, Dictionary<string, object> data, bool save)
    {
        _userData[key] = data;
        if (save)
        {
            SaveUserData();
        }
    }

    /// <summary>
    /// Deletes the handler's saved data, in every scene for prefixed tables, and forgets it in
    /// memory; ReloadUserData then starts the player afresh.
    /// </summary>
    public virtual void DropDB()
    {
        if (!string.IsNullOrEmpty(_tableName))
        {
            DBUtils.Delete(_tableName, hasTableExtraPrefix);
        }
        _userData = new Dictionary<string, object>();
    }

    /// <summary>
    /// Loads the data of the current scene's table when the table follows the scene prefix.
    /// </summary>
    public virtual void ReloadUserDataByPrefix()
    {
        if (hasTableExtraPrefix)
        {
            ReloadUserData();
        }
    }

    /// <summary>
    /// Deletes the current scene's saved data of a prefixed table and starts it afresh.
    /// </summary>
    public virtual void ClearGameDataByPrefix()
    {
        if (!hasTableExtraPrefix)
        {
            return;
        }
        DBUtils.Delete(currentTableName, false);
        ReloadUserData();
    }
}
