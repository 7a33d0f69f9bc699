using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's modules, listed in module.json as name and handler class, in loading order. Every
/// handler is in moduleConfigs; those that keep player data are in moduleDatas as well.
/// </summary>
public sealed class ModuleManager : ConfigHandler<ModuleManager>
{
    public Dictionary<string, IConfigHandler> moduleConfigs { get; private set; }
    public Dictionary<string, IDataHandler> moduleDatas { get; private set; }

    protected override void OnInit()
    {
        _configRelativeURL = "module.json";

        moduleConfigs = new Dictionary<string, IConfigHandler>();
        moduleDatas = new Dictionary<string, IDataHandler>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        moduleConfigs.Clear();
        moduleDatas.Clear();

        foreach (object item in _config.listValue("modules"))
        {
            Dictionary<string, object> module = item.toDictionary();
            string name = module.stringValue("name");
            string handlerName = module.stringValue("handler");

            IConfigHandler handler = GetHandler(handlerName);
            moduleConfigs[name] = handler;
            IDataHandler dataHandler = handler as IDataHandler;
            if (dataHandler != null)
            {
                moduleDatas[name] = dataHandler;
            }
        }
    }

    /// <summary>
    /// The shared instance of the named handler class (its static Instance).
    /// </summary>
    private static IConfigHandler GetHandler(string handlerName)
    {
        Type type = typeof(ModuleManager).Assembly.GetType(handlerName);
        PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        return (IConfigHandler)instance.GetValue(null);
    }

    public override void ChangeLanguage()
    {
        foreach (IConfigHandler handler in moduleConfigs.Values)
        {
            handler.ChangeLanguage();
        }
    }

    /// <summary>
    /// Deletes every module's saved player data.
    /// </summary>
    public void DropDB()
    {
        foreach (IDataHandler handler in moduleDatas.Values)
        {
            handler.DropDB();
        }
    }

    /// <summary>
    /// Rebuilds every module's player data from the DB (or afresh, e.g. after DropDB).
    /// </summary>
    public void ReloadGameData()
    {
        foreach (IDataHandler handler in moduleDatas.Values)
        {
            handler.ReloadUserData();
        }
    }
}
