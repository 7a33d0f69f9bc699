/*
 * Profile of any player, built from server dictionaries that merge into _data. For the local
 * player, userName is read from UserBaseDataHandler instead of the stored value, unless
 * notCheckMySelf is set. outdated compares updateTime against NTP time to tell when the data needs
 * a refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBaseData : IReloadData
{
    public const string DefaultAvatarId = "1";
    public const int PlayOutDatedInterval = 180;

    protected Dictionary<string, object> _data = new Dictionary<string, object>();
    public Dictionary<string, object> Data { get { return _data; } }

    private string _userName;

    public string userId { get; protected set; }
    public string userName
    {
        get
        {
            if (isMySelf)
            {
                return UserBaseDataHandler.Instance.GetUserDataString("userName");
            }

            return _userName;
        }

        protected set
        {
            _userName = value;
        }
    }
    public string avatar { get; protected set; }
    public int lastLoginTime { get; protected set; }
    public bool notCheckMySelf;

    public bool isMySelf
    {
        get
        {
            // notCheckMySelf forces this player to be treated as someone else, so userName returns
            // the stored value.
            if (notCheckMySelf)
            {
                return false;
            }

            return userId == UserBaseDataHandler.Instance.GameBaseUserData.userId;
        }
    }

    public int updateTime { get; protected set; }
    /// <summary>
    /// With updateTime 1000, outdated turns true once NTP time reaches 1180.
    /// </summary>
    public bool outdated { get { return (updateTime + PlayOutDatedInterval <= NTPManger.Instance.time); } }

    public virtual void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty())
            return;

        _data.addEntriesFromDictionary(data);

        userId = _data.stringValue("userId");
        userName = _data.stringValue("userName");
        // "avatar" wins over "userAvatar", and a missing value gives "1". Because _data
        // accumulates, an "avatar" key from an earlier reload still wins over a newer
        // "userAvatar".
        if (_data.ContainsKey("avatar"))
        {
            avatar = _data.stringValue("avatar", DefaultAvatarId);
        }
        else
        {
            avatar = _data.stringValue("userAvatar", DefaultAvatarId);
        }

        // A missing login time gives 0.
        lastLoginTime = _data.intValue("lastLoginTime",0);
    }
}
