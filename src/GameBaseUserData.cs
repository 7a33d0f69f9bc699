/*
 * Holds the signed-in player's base profile: environment, country, restaurant name and an optional
 * bound platform account. ReloadData merges server data into _data and then re-derives every
 * property, filling in defaults. toDictionary exports the same keys, so its output can be fed back
 * into ReloadData.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameBaseUserData : PlayerBaseData, IReloadData
{
    public string env { get; private set; }
    public string platformId { get; private set; }
    public string platformIdKey { get; private set; }
    public string platformAvatarPath { get; private set; }
    public string country { get; private set; }
    public string restaurantName { get; private set; }


    /// <summary>
    /// True when both platform fields are non-null. Empty strings still count as bound here, while
    /// the avatar path below needs both values to be non-empty.
    /// </summary>
    public bool LoginedBindPlatform
    {
        get
        {
            if (platformId == null || platformIdKey == null)
            {
                return false;
            }
            return true;
        }
    }

    public override void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }

        // The data is merged rather than replaced, so keys missing from this payload keep their
        // earlier values.
        _data.addEntriesFromDictionary(data);

        userId = _data.stringValue("userId");
        // This class reads the "name" key, where PlayerBaseData reads "userName"; toDictionary
        // writes "name" to match.
        userName = _data.stringValue("name");
        // A missing "env" falls back to the name of ClientEnv.Release.
        env = _data.stringValue("env", ClientEnv.Release.ToString());
        country = _data.stringValue("country");
        
        platformId = _data.stringValue("platformId");
        platformIdKey = _data.stringValue("platformIdKey");
        restaurantName = _data.stringValue("restaurantName");
        // A missing or empty name is replaced by the localized "my restaurant" text, and
        // toDictionary then exports that text.
        if (restaurantName == string.Empty || restaurantName == null) 
        {
            restaurantName = Common.LocalizedStringForKey("my restaurant", true);
        }

        // The path is cleared on every reload so that a path from an earlier account does not
        // outlive its platform keys.
        platformAvatarPath = null;
        if (!string.IsNullOrEmpty(platformIdKey) && !string.IsNullOrEmpty(platformId))
        {
            platformAvatarPath = Global.Instance.GetPlatformAvatarPath(platformIdKey, platformId);
        }
    }

    public Dictionary<string, object> toDictionary()
    {
        var data = new Dictionary<string, object>();
        data.Add("userId", userId);
        data.Add("name", userName);
        data.Add("env", env);
        data.Add("country", country);
        data.Add("platformId", platformId);
        data.Add("platformIdKey", platformIdKey);
        data.Add("restaurantName", restaurantName);
        return data;
    }
}
