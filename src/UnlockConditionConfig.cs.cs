/*
 * Parses one unlock condition from a config dictionary and records the unlock id. The key that is
 * present decides the type and which values are filled in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnlockConditionConfig
{
    public Dictionary<string, object> Config { get; private set; }
    public int UnlockId { get; private set; }
    public UnlockConditionType Type { get; private set; }

    public int FoodId { get; private set; }
    public int Level { get; private set; }
    public int Exp { get; private set; }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        Config = config;
        UnlockId = Config.intValue("unlockId");
        object v;
        // Priority order is "foodId", then "exp" (read together with "level"), then "level" alone.
        // {level: 3, exp: 50} gives LevelAndExp with Level 3 and Exp 50. When none of these keys
        // is present, Type and the values keep what they held before.
        if (Config.TryGetValue("foodId", out v))
        {
            FoodId = v.toInt();
            Type = UnlockConditionType.FoodId;
        }

        else if (Config.TryGetValue("exp", out v))
        {
            Level = Config.intValue("level");
            Exp = v.toInt();
            Type = UnlockConditionType.LevelAndExp;
        }

        else if (Config.TryGetValue("level", out v))
        {
            Level = v.toInt();
            Type = UnlockConditionType.Level;
        }
    }
}
