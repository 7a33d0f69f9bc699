/*
 * Declares the game's shared interfaces for config and user-data handlers, countable objects,
 * popup windows, reloadable data and per-unit config lookups. Handlers build on one another, since
 * a data handler is also a config handler.
 */
using System.Collections.Generic;

internal interface IBoard
{
    void SetText(string str);
    string GetText();
}

public interface IConfigHandler
{
    bool loadAsync { get; set; }
    bool configLoaded { get; set; }

    void LoadConfig();
    void ChangeLanguage();
    void RemoveDelegate();
}

/// <summary>
/// Inherits IConfigHandler, so an implementer must also supply loadAsync, configLoaded, LoadConfig,
/// ChangeLanguage and RemoveDelegate.
/// </summary>
public interface IDataHandler : IConfigHandler
{
    void LoadUserData();
    void ReloadUserData();
    void CleanCacheData();
    void SaveCacheData();
    void DropDB();
    void ReloadUserDataByPrefix();
    void ReloadConfigByPrefix();
    void ClearGameDataByPrefix();
}

public interface IObject
{
    ObjectConfig GetObjectData { get; }
}

/// <summary>
/// Counts and costs are doubles, and GetLackCount takes the same cost argument that CheckEnough
/// does.
/// </summary>
public interface IObjectCount : IObject
{
    double count { get; }

    bool CheckEnough(double cost);
    double GetLackCount(double cost);
}

public interface IPopupWindow
{
    FairyGUI.GComponent MainNode { get; }
    bool HasBackgroundAlphaChannel { get; set; }
    string PackageName { get; set; }
    string ResourceName { get; set; }
    float BackgroundAlpha { get; set; }
    bool CanAppQuit { get; set; }
    bool ProhibitAppQuit { get; set; }
    bool OnShowWindow { get; set; }

    bool CanQuit();

    bool CanShowTopResource { get; set; }

    /// <summary>
    /// Both event parameters default to null, so callers may omit them.
    /// </summary>
    void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null);
    void addRemovedFromStageEvent(OnRemovedFromStageEvent removedFromStageEvent = null);
    void reloadTopResource();
}

public interface IReloadData
{
    Dictionary<string, object> Data { get; }

    void ReloadData(Dictionary<string, object> data);
}

/// <summary>
/// Each typed getter has its own default value (0, 0f, false or null) that callers may leave out.
/// </summary>
public interface IUnitConfigData
{
    object getOtherConfig(string key, object defaultValue = null);
    int getIntFromOtherConfig(string key, int defaultValue = 0);
    float getFloatFromOtherConfig(string key, float defaultValue = 0f);
    bool getBoolFromOtherConfig(string key, bool defaultValue = false);
    string getStringFromOtherConfig(string key, string defaultValue = null);
}

public interface ReboundObjectDelegate
{
    void reboundSucc();
    float reboundRadian();
}
