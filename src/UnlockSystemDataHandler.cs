using System.Collections.Generic;
using GameLib.NotificationCenter;
using UnityEngine;

/// <summary>
/// Systems unlocked by the player's level (unlockSystem.json: "conditions" by unlock id, "systems"
/// by name); the player's table "unlockSystem" maps each unlocked system's name to true.
/// </summary>
public sealed class UnlockSystemDataHandler : DataHandler<UnlockSystemDataHandler>
{
    public const string UnlockSystemNotification = "UnlockSystem";

    private Dictionary<int, UnlockConditionConfig> _conditionConfigs;
    private UnlockSystemConfig _systemConfig;
    private UnlockSystemData _systemData;

    /// <summary>
    /// Whether level changes unlock systems in the current area.
    /// </summary>
    public bool updateUnlockSystem { get; set; }

    protected override void OnInit()
    {
        _configRelativeURL = "unlockSystem.json";
        _tableName = "unlockSystem";
        updateUnlockSystem = true;

        _conditionConfigs = new Dictionary<int, UnlockConditionConfig>();
    }

    /// <summary>
    /// Conditions are read first: each system looks its condition up while it is read.
    /// </summary>
    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _conditionConfigs.Clear();
        foreach (KeyValuePair<string, object> pair in _config.dictionaryValue("conditions"))
        {
            UnlockConditionConfig condition = new UnlockConditionConfig();
            condition.ReloadConfig(pair.Value.toDictionary());
            _conditionConfigs[condition.UnlockId] = condition;
        }

        _systemConfig = new UnlockSystemConfig();
        _systemConfig.ReloadConfig(_config.dictionaryValue("systems"));
    }

    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();

        _systemData = new UnlockSystemData();
        _systemData.ReloadData(_userData);
    }

    public UnlockConditionConfig GetUnlockConditionConfig(int unlockId)
    {
        return _conditionConfigs.objectValue(unlockId, null);
    }

    /// <summary>
    /// Unlocks every system whose condition the level meets and that is still locked, saves, and
    /// posts "UnlockSystem" for each with the system name as source and its UnlockSystemData.
    /// </summary>
    public void checkUnlockSystemByLevel(int level)
    {
        if (!updateUnlockSystem)
        {
            return;
        }

        List<string> unlocked = new List<string>();
        foreach (KeyValuePair<string, UnlockSystemConfig> pair in _systemConfig.Configs)
        {
            if (pair.Value.Type != UnlockSystemType.System || _userData.boolValue(pair.Key))
            {
                continue;
            }
            if (conditionMet(pair.Value.UnlockConditionConfig, level))
            {
                unlocked.Add(pair.Key);
            }
        }

        if (unlocked.Count == 0)
        {
            return;
        }

        Dictionary<string, object> changes = new Dictionary<string, object>();
        foreach (string system in unlocked)
        {
            _userData[system] = true;
            changes[system] = true;
        }
        _systemData.ReloadData(changes);
        SaveUserData();

        foreach (string system in unlocked)
        {
            Debug.Log("UnlockSystem " + system + " at level " + level);
            NotificationCenter.Default.Post(UnlockSystemNotification, system, _systemData.GetChildSystem(system));
        }
    }

    /// <summary>
    /// A level condition holds from that level on; a level-and-exp one from the level after it, or
    /// at that level with the exp reached. Food conditions belong to no system of this game.
    /// </summary>
    private static bool conditionMet(UnlockConditionConfig condition, int level)
    {
        switch (condition.Type)
        {
            case UnlockConditionType.Level:
                return level >= condition.Level;
            case UnlockConditionType.LevelAndExp:
                if (level != condition.Level)
                {
                    return level > condition.Level;
                }
                return DataHandler<UserDataHandler>.Instance.GameUserData.exp >= condition.Exp;
            default:
                return false;
        }
    }
}
