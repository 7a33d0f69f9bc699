/*
 * Models buoys. BuoyConfig parses one buoy's id, max level, speed curve, cost curve and unlock
 * level. BuoyData holds one buoy's level and status, either restored from saved fields by
 * reloadDataByData or started fresh from a config by reloadDataByConfig. It recomputes cost and
 * speed whenever its status or level changes, and toDictionary writes the fields back out.
 * BuoyUIData pairs a BuoyData with a localized title and description.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyoBaseConfig {
    
    public BuyoBaseConfig(Dictionary<string, object> parameters){
        // BuoyConfig uses these two values as a linear step for speed and as a geometric factor
        // for cost.
        baseValue = DictionaryConvert.doubleValue(parameters, "base");
        extraValue = DictionaryConvert.doubleValue(parameters, "extra");
    }
    
    public double baseValue { get; private set; }
    
    public double extraValue { get; private set; }
}

public class BuoyUnlockConfig{
    
    public BuoyUnlockConfig(Dictionary<string, object> parameters){
        level = DictionaryConvert.intValue(parameters, "level");
    }

    public int level { get; private set; }
}

public class BuoyConfig{

    public BuoyConfig(Dictionary<string, object> parameters) {
        id = DictionaryConvert.intValue(parameters, "id");
        maxLevel = DictionaryConvert.intValue(parameters, "maxLevel");
        speed = new BuyoBaseConfig(DictionaryConvert.dictionaryValue(parameters, "speed"));
        // The cost curve is read from the "speedCost" key.
        cost = new BuyoBaseConfig(DictionaryConvert.dictionaryValue(parameters, "speedCost"));
        unlock = new BuoyUnlockConfig(DictionaryConvert.dictionaryValue(parameters, "unlock"));
    }

    /// <summary>
    /// 浮标的ID
    /// </summary>
    public int id { get; private set; }

    /// <summary>
    /// 浮标的最大等级
    /// </summary>
    public int maxLevel { get; private set; }

    /// <summary>
    /// 浮标的速度
    /// </summary>
    public BuyoBaseConfig speed { get; private set; }

    /// <summary>
    /// 浮标的消耗
    /// </summary>
    public BuyoBaseConfig cost { get; private set; }
    
    /// <summary>
    /// 解锁的条件
    /// </summary>
    public BuoyUnlockConfig unlock { get; private set; }

    /// <summary>
    /// 通过等级获取消耗
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public double getCost(int level) {
        // Cost is base times extra raised to the level: base 100 and extra 1.5 at level 2 give 100
        // * 2.25 = 225.
        return cost.baseValue * Mathd.Pow(cost.extraValue, level);
    }

    /// <summary>
    /// 通过等级获取速度
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public double getSpeed(int level) {
        // Speed rises linearly from base at level 1: base 2 and extra 0.5 give 3 at level 3.
        return speed.baseValue + speed.extraValue * (level - 1);
    }
}

public class BuoyStatus {
    
    /// <summary>
    /// 什么都没有的状态
    /// </summary>
    public const int None = 0;
    
    /// <summary>
    /// 被锁着的状态
    /// </summary>
    public const int Lock = 1;
    
    /// <summary>
    /// 正在解锁的状态
    /// </summary>
    public const int Unlocking = 2;
    
    /// <summary>
    /// 解锁完成的状态
    /// </summary>
    public const int Unlock = 3;

}

public class BuoyData{

    public BuoyConfig config;
    /// <summary>
    /// Holds one of the BuoyStatus constants.
    /// </summary>
    public int status;
    public ObjectConfig objectConfig;

    /// <summary>
    /// toDictionary overwrites this one dictionary each time, so every call returns the same
    /// instance.
    /// </summary>
    public Dictionary<string, object> cacheData;
    
    public BuoyData() {
        cacheData = new Dictionary<string, object>();
    }
    
    /// <summary>
    /// 浮标的ID
    /// </summary>
    public int id { get; private set; }

    /// <summary>
    /// 浮标的等级
    /// </summary>
    public int level { get; private set; }
    
    /// <summary>
    /// 浮标购买消耗
    /// </summary>
    public double cost { get; private set; }

    /// <summary>
    /// 引发的速度
    /// </summary>
    public double speed { get; private set; }

    /// <summary>
    /// 是否到了最大的等级
    /// </summary>
    public bool isMaxLevel {
        // config must first be set by one of the reload methods.
        get { return level >= config.maxLevel; }
    }
    
    /// <summary>
    /// 通过数据重载数据
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="configs"></param>
    public void reloadDataByData(Dictionary<string, object> parameters, Dictionary<int, BuoyConfig> configs){
        id = DictionaryConvert.intValue(parameters, "id");
        // The dictionary indexer throws KeyNotFoundException if the saved id has no config.
        config = configs[id];
        level = DictionaryConvert.intValue(parameters, "level");
        status = DictionaryConvert.intValue(parameters, "status");
        updateValue();
    }

    /// <summary>
    /// 通过配置重载数据
    /// </summary>
    /// <param name="config"></param>
    public void reloadDataByConfig(BuoyConfig config){
        this.config = config;
        id = this.config.id;
        // A fresh buoy starts at level 1. Only id 1 starts Unlocking; every other id starts Lock.
        level = 1;
        // 最初只有一个 解锁中
        status = (id == 1) ? BuoyStatus.Unlocking : BuoyStatus.Lock;
        updateValue();
    }

    void updateValue(){
        updateProperty();
        // Looks up the object config with "buoy" and the id as two arguments, while BuoyUIData
        // passes "buoy" + id as one key.
        objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("buoy",id);
    }

    /// <summary>
    /// 更新属性
    /// </summary>
    private void updateProperty(){
        // Until the buoy is unlocked, cost is the flat base and speed is the level-1 speed,
        // whatever the level. After unlocking, both follow the level; for example, level 3 uses
        // getCost(3) and getSpeed(3).
        cost = status != BuoyStatus.Unlock ? config.cost.baseValue : config.getCost(level);
        speed = status != BuoyStatus.Unlock ? config.getSpeed(1) : config.getSpeed(level);
    }

    /// <summary>
    /// 完成解锁
    /// </summary>
    public void unlock() {
        status = BuoyStatus.Unlock;
        // Recomputes only cost and speed and leaves objectConfig as it was loaded.
        updateProperty();
    }

    /// <summary>
    /// 提升等级
    /// </summary>
    public void upgradeLevel() {
        // Raises the level by one without checking maxLevel, then recomputes cost and speed for
        // the current status.
        level += 1;
        updateProperty();
    }

    /// <summary>
    /// 转换为字典
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, object> toDictionary() {
        // Writes id, level and status, which are the three fields reloadDataByData reads back.
        cacheData["id"] = id;
        cacheData["level"] = level;
        cacheData["status"] = status;
        return cacheData;
    }
}

public class BuoyUIData {
    EducationData mainData;

    public BuoyData data;
    int id;
    public string idString;
    public string name;
    public string desc;
    public ObjectConfig objectConfig;

    /// <summary>
    /// Copies the id once and localizes Title and Desc at construction, so later changes to data do
    /// not update these fields.
    /// </summary>
    public BuoyUIData(BuoyData data, EducationData mainData) {
        this.mainData = mainData;
        this.data = data;
        id = data.id;
        idString = id.ToString();
        objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("buoy" + id);
        name = Common.LocalizedStringForKey(objectConfig.Title, true);
        desc = Common.LocalizedStringForKey(objectConfig.Desc, true);
    }
}
