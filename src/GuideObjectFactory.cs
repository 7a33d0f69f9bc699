/*
 * Builds guide steps and triggers by reflection. A type name from config is resolved with
 * Type.GetType, instantiated through its parameterless constructor, cast to the base class and
 * initialised with the guide's config. A name that does not resolve is logged together with the
 * guide id, the guide name and the name itself.
 */
using System;
using UnityEngine;

public class GuideObjectFactory
{
    /// <summary>
    /// 创建特定的引导步骤对象
    /// </summary>
    /// <param name="stepConfig">Step config.</param>
    public static GuideStep NewGuideStep(GuideStepConfig stepConfig, GuideData guideData)
    {
        // Type.GetType with a name that is not assembly-qualified searches only the calling
        // assembly and mscorlib, so the configured name must be a full type name found there.
        Type type = Type.GetType(stepConfig.InstanceName);
        if (type == null)
        {
            string logMsg = string.Format("没找到步骤实例：guideId:{0}, guideName:{1}, stepId:{2}, step instanceName:{3}",
                guideData.GuideConfig.Id, guideData.GuideConfig.GuideName, stepConfig.Id, stepConfig.InstanceName);
            Debug.LogError(logMsg);
        }
        GuideStep step = Activator.CreateInstance(type) as GuideStep;
        step.Init(stepConfig, guideData.GuideConfig);
        return step;
    }

    /// <summary>
    /// 创建特定的引导触发器
    /// </summary>
    /// <returns>The guide trigger.</returns>
    /// <param name="triggerName">Trigger name.</param>
    public static GuideTrigger NewGuideTrigger(string triggerName, GuideData guideData)
    {
        Type type = Type.GetType(triggerName);
        if (type == null)
        {
            string logMsg = string.Format("没找到触发实例：guideId:{0}, guideName:{1}, triggerName:{2}",
                guideData.GuideConfig.Id, guideData.GuideConfig.GuideName, triggerName);
            Debug.LogError(logMsg);
        }
        GuideTrigger trigger = Activator.CreateInstance(type) as GuideTrigger;
        trigger.Init(guideData.GuideConfig);
        return trigger;
    }
}
