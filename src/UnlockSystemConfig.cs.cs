/*
 * Builds a tree of unlock-system configs. A dictionary holding "unlockId" becomes a System leaf
 * with its flags and its condition config. Any other dictionary becomes a Parent, and each of its
 * entries is parsed in turn into a child stored under its key. GetChildSystemConfig walks one
 * level down this tree.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnlockSystemConfig
{
    public Dictionary<string, object> Config { get; private set; }
    public UnlockSystemType Type { get; private set; }
    public string Key { get; set; }

    public int UnlockId { get; private set; }
    public bool HideUnlockUI { get; private set; }
    public bool TriggerGuide { get; private set; }
    public UnlockConditionConfig UnlockConditionConfig { get; private set; }

    public Dictionary<string, UnlockSystemConfig> Configs { get; private set; }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        Config = config;
        object v;
        // The presence of "unlockId" alone decides whether this node is a leaf or a parent.
        if (Config.TryGetValue("unlockId", out v))
        {
            Type = UnlockSystemType.System;
            Configs = null;
            UnlockId = v.toInt();
            HideUnlockUI = Config.boolValue("hideUnlockUI");
            TriggerGuide = Config.boolValue("triggerGuide");
            // The condition is looked up once, here, so the condition configs have to be loaded in
            // UnlockSystemDataHandler before the system configs are.
            UnlockConditionConfig = UnlockSystemDataHandler.Instance.GetUnlockConditionConfig(UnlockId);
        }

        else
        {
            Type = UnlockSystemType.Parent;
            UnlockId = 0;
            HideUnlockUI = false;
            TriggerGuide = false;
            UnlockConditionConfig = null;
            Configs = new Dictionary<string, UnlockSystemConfig>();
            // Each value is converted to a dictionary and parsed recursively, so the tree can nest
            // to any depth. The child's Key is set before its ReloadConfig runs.
            foreach (var unlockSystems in Config)
            {
                var config1 = new UnlockSystemConfig();
                config1.Key = unlockSystems.Key;
                config1.ReloadConfig(unlockSystems.Value.toDictionary());
                Configs.Add(unlockSystems.Key, config1);
            }
        }
    }

    public UnlockSystemConfig GetChildSystemConfig(string key)
    {
        // Leaves have no children and return null. A parent also returns null for an unknown key.
        if (Type == UnlockSystemType.System)
        {
            return null;
        }

        return Configs.objectValue(key, null);
    }
}
