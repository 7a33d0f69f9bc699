/*
 * Keeps one fish's two upgrade levels and the output, speed, cost and experience values derived
 * from them through a FishConfig. reloadData must run first: it stores the config, takes the
 * levels from server data or starts both at 1, then recomputes every derived value. Each upgrade
 * raises one level and refreshes only the values tied to it. toDictionary writes the levels back
 * out for saving.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishData
{
    /// <summary>
    /// toDictionary reuses this, so every call returns the same dictionary instance with its two
    /// level keys overwritten; any other keys already in it are kept.
    /// </summary>
    public Dictionary<string, System.Object> cacheData;

    public FishData()
    {
        this.cacheData = new Dictionary<string, object>();
    }

    #region 服务端数据
    public int outputLevel
    {
        get;
        private set;
    }

    public int speedLevel
    {
        get;
        private set;
    }
    #endregion

    #region 本地的数据
    public double output { //每秒产量
        get;
        private set;
    }

    public double outputCost { //产量升级消耗
        get;
        private set;
    }

    public double speed { //下落时间
        get;
        private set;
    }

    public double speedCost
    {
        get;
        private set;
    }

    public double exp { //捕捉增加的经验
        get;
        private set;
    }
    #endregion

    #region 配置文件
    public FishConfig config
    {
        get;
        private set;
    }
    #endregion

    #region 扩展属性
    /// <summary>
    /// Needs the config set by reloadData; a level above the cap also counts as maxed.
    /// </summary>
    public bool isSpeedMaxLevel
    {
        get {
            return speedLevel >= config.speedMaxLevel;
        }
    }

    public bool isOutputMaxLevel
    {
        get {
            return outputLevel >= config.outputMaxLevel;
        }
    }
    #endregion

    #region 刷新数据
    public void reloadData(Dictionary<string, System.Object> parameters, FishConfig config)
    {
        this.config = config;
        // A null dictionary means a fresh fish, so both levels start at 1 instead of being read.
        if (parameters == null)
        {
            this.reloadDataByConfig();
        }
        else
        {
            this.reloadDataByData(parameters);
        }
        this.updateValue();
    }

    private void reloadDataByData(Dictionary<string, System.Object> parameters)
    {
        this.outputLevel = DictionaryConvert.intValue(parameters, "outputLevel");
        this.speedLevel = DictionaryConvert.intValue(parameters, "speedLevel");
    }

    private void reloadDataByConfig()
    {
        outputLevel = 1;
        speedLevel = 1;
    }
    #endregion

    #region 更新数据
    void updateValue()
    {
        this.updateProperty();
    }

    void updateProperty()
    {
        this.updateOutputProperty();
        this.updateSpeedProperty();
        // Exp follows the speed level, not the output level, so upgradeSpeed refreshes it here too.
        exp = this.config.getExp(this.speedLevel);
    }

    void updateOutputProperty()
    {
        output = this.config.getOutput(this.outputLevel);
        outputCost = this.config.getOutputCost(this.outputLevel);
    }

    void updateSpeedProperty()
    {
        speed = this.config.getSpeed(this.speedLevel);
        speedCost = this.config.getSpeedCost(this.speedLevel);
    }
    #endregion

    #region 数据增加
    public void upgradeOutput()
    {
        // Only output and its cost change here; speed values and exp keep their previous values.
        this.outputLevel++;
        this.updateOutputProperty();
    }

    public void upgradeSpeed()
    {
        this.speedLevel++;
        this.updateProperty();
    }
    #endregion

    #region 数据序列化与生成
    public Dictionary<string, System.Object> toDictionary()
    {
        cacheData["outputLevel"] = outputLevel;
        cacheData["speedLevel"] = speedLevel;
        return cacheData;
    }
    #endregion
}
