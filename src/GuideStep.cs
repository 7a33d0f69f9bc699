/*
 * Base class for one step of a guide, driven by a status field that UpdateStatus advances once per
 * call. The status moves from Start to Prepare to Process, and Process repeats ProcessUpdateStatus
 * until something completes the step; Complete then moves the guide on to its next step. Start
 * registers the notifications that can complete the step and sets up the guide layer background,
 * and Stop resets the status. Completion goes through IsGuidingStep, so only the handler's current
 * step can complete.
 */
using DG.Tweening;
using FairyGUI;
using GameLib;
using GameLib.NotificationCenter;
using GuideLayer = GuideUI.GuideNodeLayer;

public class GuideStep
{
     public const string GuideStepResourceNameAnything = "anything";


    public GuideConfig GuideConfig;

    public GuideStepConfig Config;

    public GuideData GuideData;

	public GuideStepStatus Status;

	/// <summary>
	/// Set by Stop and cleared by Start; subclasses check it to skip work on a stopped step.
	/// </summary>
	protected bool _isDestroyed = false;

	public bool HadStepCompleteNotification
	{
		get {
			return (Config.StepCompleteNotification != null && Config.StepCompleteNotification != string.Empty);
		}
	}

    public void Init(GuideStepConfig stepConfig, GuideConfig guideConfig)
    {
        Config = stepConfig;
        GuideConfig = guideConfig;
        // GuideData is looked up from the handler by guide id rather than passed in.
        GuideData = DataHandler<GuideDataHandler>.Instance.GetGuideInstanceData(guideConfig.Id);
        ResetStatus();
    }

	public virtual void Start()
	{
		//注册一个服务器知道引导完成的通知
		if(Config.StepCompleteNotification != null)
		{
			// Any post of the configured notification completes the step, as long as the
			// IsGuidingStep check passes.
			NotificationCenter.Default.Register(Config.StepCompleteNotification, this,
				(NotificationMessage msg)  =>
				{
					HandlerStepComplete();
				}
			);
		}

		//注册一个通过界面弹出引导完成
		if(Config.StepCompleteByShowWindow && Config.ResourceName != null)
		{
			NotificationCenter.Default.Register("PopupWindowOnShowNotification", this,
				(NotificationMessage msg) =>{
					string resourceName = ObjectConvert.toString(msg.UserInfo, null);
					if (resourceName == Config.ResourceName) {
						HandlerStepComplete();
					}
				});
		}
		
		//注册一个通过界面关闭引导完成
		if(Config.StepCompleteByHideWindow && Config.ResourceName != null)
		{
			NotificationCenter.Default.Register("PopupWindowOnHideNotification", this,
				(NotificationMessage msg) => {
					string resourceName = ObjectConvert.toString(msg.UserInfo, null);
					if (resourceName == Config.ResourceName) {
						HandlerStepComplete();
					}
				});
		}

		//设置当前步骤的状态为开始
		_isDestroyed = false;
		Status = GuideStepStatus.Start;

        Global.Instance.GuideLayer.SetBackgroundVisible ();
        // 背景动画
		if (Config.HadBackground) {
            if (Global.Instance.GuideLayer != null)
            {
                GuideLayer guideLayer = Global.Instance.GuideLayer;
                var sequence = FairyGUIAction.CreateSequence(guideLayer.bgGuideNode, true);
                sequence.Append(guideLayer.bgGuideNode.DoTweenFade(1, 0.1F, true));
            }
        } else {
            if (Global.Instance.GuideLayer != null)
            {
                GuideLayer guideLayer = Global.Instance.GuideLayer;
                guideLayer.bgGuideNode.alpha = 0;
            }
        }
    }
    
    public void Stop()
    {
        _isDestroyed = true;
        NotificationCenter.Default.RemoveRegister(this);
        // None has no case in UpdateStatus's switch, so a stopped step does nothing per frame.
        Status = GuideStepStatus.None;
    }

    public virtual void ResetStatus()
    {
        Status = GuideStepStatus.None;
    }

    /// <summary>
    /// 从任意位置调用引导步骤完成
    /// </summary>
    public virtual void HandlerStepComplete()
    {
        // Completion requests from notifications, touches or timers all pass through this check,
        // so a step that is not the handler's current step ignores them.
        bool status = IsGuidingStep();
        if (status)
        {
            StepComplete();
        }
    }

    /// <summary>
    /// 在步骤运行之前的准备工作
    /// </summary>
    public virtual void StepPrepare()
    {
        Status = GuideStepStatus.Prepare;
    }

    /// <summary>
    /// 在准备步骤工作完成后开始运行引导服务
    /// </summary>
    public virtual void StepProcess()
    {
        Status = GuideStepStatus.Process;
    }

    /// <summary>
    /// 步骤运行结束
    /// </summary>
    public virtual void StepComplete()
    {
        // Repeat calls are ignored, so the handler is told only once for each completion.
        if (Status == GuideStepStatus.Complete)
        {
            return;
        }
        if (GuideData == null)
        {
            return;
        }

        Status = GuideStepStatus.Complete;

        //运行结束后发送服务器记录引导的状态
        DataHandler<GuideDataHandler>.Instance.StepCompleteGuideDataById(GuideConfig.Id, Config.Id);

        //如果步骤的说明不需要继续引导
        if (Config.NeedGuideEnd)
        {
            // Ending here stops the step, so Status drops to None and the Complete case never
            // advances the guide.
            StepEnd();
        }
    }

    /// <summary>
    /// 步骤运行后，引导不继续下去
    /// </summary>
    public virtual void StepEnd()
    {
        Stop();
        if (GuideData != null)
        {
            GuideData.EndGuide();
        }
    }

    /// <summary>
    /// 步骤进入到下一步
    /// </summary>
    public virtual void StepIn()
    {
        if (GuideData != null)
        {
            GuideData.NextStep();
        }
    }

    /// <summary>
    /// 更新步骤状态
    /// </summary>
    public virtual void UpdateStatus()
    {
        // One transition per call: a step started in this frame prepares on the next call and
        // processes on the call after that.
        switch (Status)
        {
	        case GuideStepStatus.Start:
	            StepPrepare();
	            break;
	        case GuideStepStatus.Prepare:
	            StepProcess();
	            break;
	        case GuideStepStatus.Process:
	            ProcessUpdateStatus();
	            break;
	        case GuideStepStatus.Complete:
	            // NextStep stops this step and starts the next one; on the last step it restarts
	            // this same step.
	            StepIn();
	            break;
        }
    }

    /// <summary>
    /// 在Process的阶段，进行检测
    /// </summary>
    protected virtual void ProcessUpdateStatus()
    {
    }

    /// <summary>
    /// 判断当前的步骤所属的类型
    /// </summary>
    /// <returns><c>true</c>, if guiding step, <c>false</c> otherwise.</returns>
    public virtual bool IsGuidingStep()
    {
        if (!DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            return false;
        }
        GuideData currentGuideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
        if (currentGuideData == null)
        {
            return false;
        }
        if (currentGuideData.GuideCurrentStep == null)
        {
            return false;
        }
        if (GuideConfig == null)
        {
            return false;
        }
        return currentGuideData.GuideCurrentStep.Config.Id == Config.Id && currentGuideData.GuideConfig.Id == GuideConfig.Id;
    }
    #region 基础方法
    protected bool CheckListHadScrollPane(GList list)
    {
        // Guards the touch-effect helpers, so a stopped step or a list without a scroll pane is
        // left alone.
        return !_isDestroyed && list != null && list.scrollPane != null;
    }
    #endregion

    #region 清理数据
    /// <summary>
    /// 清理数据
    /// </summary>
    public virtual void ClearGuideData()
	{
        Stop();
		// After this, IsGuidingStep returns false, so later completion requests are ignored.
		GuideConfig = null;
	}
	#endregion

	#region 功能实现
	protected virtual void ForbiddenTouchEffect(GList list)
	{
        if (CheckListHadScrollPane(list))
        {
            list.scrollPane.touchEffect = false;
        }
    }

	protected virtual void RestListTouchEffect(GList list)
	{
        if (CheckListHadScrollPane(list))
        {
            list.scrollPane.touchEffect = true;
        }
    }
	#endregion
}
