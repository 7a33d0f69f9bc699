/*
 * Holds one guide's saved progress together with the trigger and step objects it runs. ReloadData
 * merges server fields, Init creates or empties the two lists, and CreateCondition builds one
 * trigger per configured name. CheckGuideTriggere asks every trigger. On success it makes this the
 * handler's current guide, builds the steps and starts the first one. After that, UpdateStatus
 * drives the current step each frame, NextStep advances it, and Stop unregisters the popup
 * handlers and discards all triggers and steps.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLib.NotificationCenter;
using DG.Tweening;
using GameLib;
using FairyGUI;

public class GuideData
{
    public int CompleteCount;
    public int TriggerCount;
    public bool Complete;
    public int StepId;

    /// <summary>
    /// Index into StepList for the running step; Start sets it to 0, and NextStep never moves it
    /// past the last entry.
    /// </summary>
    public int StepIndex;

    public GuideConfig GuideConfig { get; private set; }
    public Dictionary<string, System.Object> Data { get; private set; }

    /// <summary>
    /// 条件的状态数组
    /// </summary>
    /// <value>The condition status list.</value>
    public ExtendList<GuideTrigger> ConditionList { get; private set; }

    public ExtendList<GuideStep> StepList { get; private set; }

    public Dictionary<string, System.Object> ExtraData { get; private set; }

    public GuideStep GuideCurrentStep { get; private set; }

    public bool IsLastStep
    {
        get {
            return StepIndex == (StepList.Count - 1);
        }
    }

    public void ReloadData(Dictionary<string, System.Object> data)
    {
        // Empty input returns early, so the stored fields keep their values instead of being
        // zeroed.
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }
        if (Data == null)
        {
            Data = data;
        }
        else
        {
            // Later reloads merge into the stored dictionary, so keys missing from the new data
            // keep their earlier values before the fields are reread.
            Data.addEntriesFromDictionary(data);
        }
        CompleteCount = DictionaryConvert.intValue(Data, "completeCount");
        TriggerCount = DictionaryConvert.intValue(Data, "triggerCount");
        Complete = DictionaryConvert.boolValue(Data, "complete");
        StepId = DictionaryConvert.intValue(Data, "stepId");
    }

    public void UpdateGuideConfig(GuideConfig config)
    {
        this.GuideConfig = config;
    }

    /// <summary>
    /// Must run before CreateCondition, InitStep or any method that walks ConditionList or
    /// StepList, because both lists start null.
    /// </summary>
    public void Init()
    {
        ClearExtraData();
        if (ConditionList == null)
        {
            ConditionList = new ExtendList<GuideTrigger>();
        }
        else
        {
            ConditionList.Clear();
        }

        //创建步骤
        if (StepList == null)
        {
            StepList = new ExtendList<GuideStep>();
        }
        else
        {
            StepList.Clear();
        }
    }

    public void ClearExtraData()
    {
        if (ExtraData == null)
        {
            ExtraData = new Dictionary<string, object>();
        }
        else
        {
            ExtraData.Clear();
        }
    }

    /// <summary>
    /// 清除触发器和步骤
    /// </summary>
    public void ClearTriggerAndStep()
    {
        foreach (GuideTrigger condition in ConditionList.ToArray)
        {
            condition.ClearGuideData();
        }
        // Each step is stopped and loses its GuideConfig through ClearGuideData before both lists
        // are emptied.
        foreach (GuideStep step in StepList.ToArray)
        {
            step.ClearGuideData();
        }
        ConditionList.Clear();
        StepList.Clear();
    }

    public void ResetTriggerAndStep()
    {
        ResetTrigger();
        ResetStep();
    }

    /// <summary>
    /// 创建引导条件
    /// </summary>
    public void CreateCondition()
    {
        // Rebuilds from scratch, so calling it twice does not duplicate triggers.
        ConditionList.Clear();
        foreach (string triggerName in GuideConfig.Trigger.Condition.List)
        {
            GuideTrigger condition = GuideObjectFactory.NewGuideTrigger(triggerName, this);
            ConditionList.Add(condition);
        }
    }

    /// <summary>
    /// 检查是否满足引导触发器
    /// </summary>
    /// <returns><c>true</c>, if guide triggered was checked, <c>false</c> otherwise.</returns>
    public bool GuideTriggered()
    {
        // Triggers are combined with AND: the first false stops the loop, and an empty list counts
        // as triggered.
        bool triggered = true;
        foreach (GuideTrigger condition in ConditionList.ToArray)
        {
            bool status = condition.GuideTriggered();
            if (!status)
            {
                //任何一个条件不满足都是失败
                triggered = false;
                break;
            }
        }
        if (!triggered)
        {
            //失败后需要重置状态
            ResetTrigger();
        }
        // ClearUserData is called on every trigger whether or not the check passed.
        ClearUserData();
        return triggered;
    }

    /// <summary>
    /// 引导开始
    /// </summary>
    public bool CheckGuideTriggere()
    {
        // Order matters on success: the guide layer and handler state are set before Start, and
        // Start must run before GuideCurrentStep is read for the first step's id.
        bool isTriggered = GuideTriggered();
        if (isTriggered)
        {
            //创建遮罩
            Global.Instance.CreateGuideLayerNode();
            DataHandler<GuideDataHandler>.Instance.CurrentGuideData = this;
            DataHandler<GuideDataHandler>.Instance.IsGuiding = true;

            Global.Instance.controlType = GlobalControlType.Guide;

            Start();
            DataHandler<GuideDataHandler>.Instance.StepCompleteGuideData(this, GuideCurrentStep.Config.Id);
        }
        return isTriggered;
    }

    public void ResetTrigger()
    {
        foreach (GuideTrigger condition in ConditionList.ToArray)
        {
            condition.ResetTrigger();
        }
    }

    public void ClearUserData()
    {
        foreach (GuideTrigger condition in ConditionList.ToArray)
        {
            condition.ClearUserData();
        }
    }

    public void ResetStep()
    {
        foreach (GuideStep step in StepList.ToArray)
        {
            step.ResetStatus();
        }
    }

    public void ClearStep()
    {
        foreach (GuideStep step in StepList.ToArray)
        {
            step.Stop();
        }
        StepList.Clear();
        // Nulling the current step stops GetGuideCurrentStep from calling Stop again on an object
        // already stopped here and dropped from the list.
        GuideCurrentStep = null;
    }

    public void InitStep()
    {
        //创建步骤
        foreach (GuideStepConfig stepConfig in GuideConfig.Step)
        {
            // One step object per config entry, in config order, so StepIndex follows the order of
            // GuideConfig.Step.
            GuideStep step = GuideObjectFactory.NewGuideStep(stepConfig, this);
            StepList.Add(step);
        }
    }

    /// <summary>
    /// 获取当前引导的步骤
    /// </summary>
    public void GetGuideCurrentStep()
    {
        if (GuideCurrentStep != null)
        {
            // The previous step is stopped before the new one starts, so its registrations and
            // status are cleared first.
            GuideCurrentStep.Stop();
        }
        // Requires StepIndex to be a valid position in StepList.
        GuideCurrentStep = StepList[StepIndex];
        GuideCurrentStep.Start();

        Debug.Log("guide.GetGuideCurrentStep." + GuideCurrentStep.Config.InstanceName);
    }

    public void NextStep()
    {
        int stepCount = StepIndex + 1;
        // At the last step the index stays where it is, yet GetGuideCurrentStep still runs, which
        // stops and restarts that same step.
        if (stepCount < StepList.Count)
        {
            StepIndex = stepCount;
        }
        GetGuideCurrentStep();
    }

    public GuideStepConfig GetStepConfig(int stepId)
    {
        foreach (GuideStepConfig stepConfig in GuideConfig.Step)
        {
            if (stepConfig.Id == stepId)
            {
                return stepConfig;
            }
        }
        return null;
    }

    public void EndGuide()
    {
        DataHandler<GuideDataHandler>.Instance.EndGuideData();
    }


    public void Start()
    {
        // Registered with this as owner, so Stop can remove both registrations by name and owner.
        NotificationCenter.Default.Register("PopupWindowOnShowNotification", this,
            (NotificationMessage msg) => {
                string resourceName = ObjectConvert.toString(msg.UserInfo, null);
                HandlerPopupWindowOnShowStepComplete(resourceName);
            });

        NotificationCenter.Default.Register("PopupWindowWillHideNotification", this,
            (NotificationMessage msg) => {
                string resourceName = ObjectConvert.toString(msg.UserInfo, null);
                HandlerPopupWindowOnHideStepComplete(resourceName);
            });

        //清除该引导的步骤
        ClearStep();
        //创建触发器的实例对象，通知分发
        InitStep();
        //当前的步骤顺序设置为第一步
        StepIndex = 0;
        //获取引导的第一步
        GetGuideCurrentStep();
    }

    public void Stop()
    {
        NotificationCenter.Default.RemoveRegister("PopupWindowOnShowNotification", this);
        NotificationCenter.Default.RemoveRegister("PopupWindowWillHideNotification", this);
        // Undoes the two registrations made in Start, then stops and discards every trigger and
        // step.
        ClearTriggerAndStep();
    }

    /// <summary>
    /// 通用处理状态判断
    /// </summary>
    /// <returns><c>true</c>, if handler guide status was commoned, <c>false</c> otherwise.</returns>
    bool CommonHandlerGuideStatus()
    {
        // Returns true only when a guide is running, this guide is the handler's current one, that
        // guide has a current step, and that step does not set NotCheckPopup.
        if (!DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            return false;
        }
        if (this.GuideConfig == null)
        {
            return false;
        }
        GuideData currentGuideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
        if (currentGuideData == null)
        {
            return false;
        }
        if (currentGuideData.GuideConfig.Id != this.GuideConfig.Id)
        {
            return false;
        }
        if (currentGuideData.GuideCurrentStep == null)
        {
            return false;
        }
        GuideStep curStep = currentGuideData.GuideCurrentStep;
        if (curStep.Config.NotCheckPopup)
        {
            return false;
        }
        return true;
    }

    void HandlerPopupWindowOnShowStepComplete(string resourceName)
    {
    }

    void HandlerPopupWindowOnHideStepComplete(string resourceName)
    {
    }

    /// <summary>
    /// 每一帧运行的入口
    /// 对引导的每一步骤状态进行更新
    /// </summary>
    public void UpdateStatus()
    {
        // Does nothing before Start picks a step or after ClearStep nulls it.
        if (GuideCurrentStep == null)
        {
            return;
        }

        GuideCurrentStep.UpdateStatus();
    }

}
