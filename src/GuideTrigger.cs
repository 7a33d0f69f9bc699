using System.Collections.Generic;

/// <summary>
/// One trigger condition of a guide, created by its class name from the config's
/// Trigger.Condition.List. This base condition is met while the guide is not complete and has
/// triggered fewer times than Trigger.Limit (0 means no limit).
/// </summary>
public class GuideTrigger
{
    public GuideConfig GuideConfig;

    /// <summary>
    /// The guide's saved record read for one check; GuideData clears it after every check, so
    /// the next check reads the record again.
    /// </summary>
    protected Dictionary<string, object> _userData;

    public virtual void Init(GuideConfig guideConfig)
    {
        GuideConfig = guideConfig;
        ResetTrigger();
    }

    /// <summary>
    /// 检查触发条件是否满足
    /// </summary>
    public virtual bool GuideTriggered()
    {
        if (_userData == null)
        {
            _userData = DataHandler<GuideDataHandler>.Instance.GetGuideData(GuideConfig.Id);
        }
        if (_userData == null)
        {
            return false;
        }
        if (DictionaryConvert.boolValue(_userData, "complete"))
        {
            return false;
        }
        int limit = GuideConfig.Trigger.Limit;
        // E.g. limit 2: the guide may trigger again after one saved run, not after two.
        if (limit > 0 && DictionaryConvert.intValue(_userData, "triggerCount") >= limit)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Called after a failed check. The base condition keeps no progress between checks, so
    /// there is nothing to reset; kinds that count events reset them here.
    /// </summary>
    public virtual void ResetTrigger()
    {
    }

    public virtual void ClearUserData()
    {
        _userData = null;
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    public virtual void ClearGuideData()
    {
        ResetTrigger();
        ClearUserData();
        GuideConfig = null;
    }
}
