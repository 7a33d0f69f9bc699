using System;
using System.Collections.Generic;

/// <summary>
/// The local player's profile (table "userBase") and the login that loads every module's player
/// data.
/// </summary>
public sealed class UserBaseDataHandler : DataHandler<UserBaseDataHandler>
{
    public const string UserHashIdKey = "userHashId";

    public event Action LoginEndEvent;
    public event Action FacebookLoginEndEvent;
    public event Action FacebookLoginFailEvent;

    public GameBaseUserData GameBaseUserData { get; private set; }

    protected override void OnInit()
    {
        _tableName = "userBase";
    }

    /// <summary>
    /// Logs in the player of this machine: the player data of every module is loaded from the DB
    /// (or started afresh), then LoginEndEvent is raised.
    /// </summary>
    public void LoginStart()
    {
        ConfigHandler<ModuleManager>.Instance.ReloadGameData();

        if (LoginEndEvent != null)
        {
            LoginEndEvent();
        }
    }

    /// <summary>
    /// The player keeps one user id, made on the first login and kept both here and in the user
    /// defaults (userHashId), so it survives DropDB.
    /// </summary>
    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        string userId = _userData.stringValue("userId");
        if (string.IsNullOrEmpty(userId))
        {
            userId = Common.StringFromUserDefaults(UserHashIdKey);
        }
        if (string.IsNullOrEmpty(userId))
        {
            userId = Guid.NewGuid().ToString("N");
        }
        if (Common.StringFromUserDefaults(UserHashIdKey) != userId)
        {
            Common.SetStringToUserDefaults(userId, UserHashIdKey);
        }

        _userData["userId"] = userId;
        _userData["lastLoginTime"] = NTPManger.Instance.time;

        GameBaseUserData = new GameBaseUserData();
        GameBaseUserData.ReloadData(_userData);

        SaveUserData();
    }

    public string GetUserDataString(string key)
    {
        return _userData.stringValue(key);
    }

    /// <summary>
    /// Saves the new restaurant name and shows it in the profile.
    /// </summary>
    public void UpdateRestaurantName(string name)
    {
        _userData["restaurantName"] = name;
        GameBaseUserData.ReloadData(new Dictionary<string, object> { { "restaurantName", name } });
        SaveUserData();
    }

    public override void RemoveDelegate()
    {
        LoginEndEvent = null;
        FacebookLoginEndEvent = null;
        FacebookLoginFailEvent = null;
    }
}
