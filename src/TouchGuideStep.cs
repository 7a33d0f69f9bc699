/*
 * Ends the whole guide on a touch of the education node once processing has started, or when a
 * block-button notification or any popup show or hide notification arrives. Every path goes
 * through CheckCanStepEnd, and the touch capture is removed again on end or on completion.
 */
using UnityEngine;
using GameLib.NotificationCenter;
using FairyGUI;
using EducationUI;

/// <summary>
/// 触摸引导步骤
/// 
/// 目前仅仅用于配置化的引导时候。
/// </summary>
public class TouchGuideStep : NPCGuideStep
{

	public TouchGuideStep() : base()
	{
		// These listeners are registered in the constructor, before Init; the GuideConfig check
		// keeps them idle until Init and again after ClearGuideData.
		NotificationCenter.Default.Register ("GuideStepInTouchBlockButtonNotification", this, 
            (NotificationMessage msg) =>
			{
				CheckCanStepEnd ();
			});
        //监听弹窗关闭的时候也代表下一步
        NotificationCenter.Default.Register ("PopupWindowOnHideNotification", this, 
            (NotificationMessage msg) =>
			{
				CheckCanStepEnd ();
			});
        //监听弹窗出来的时候也代表下一步
        NotificationCenter.Default.Register("PopupWindowOnShowNotification", this,
            (NotificationMessage msg) => {
                CheckCanStepEnd();
			});
	}

	private void CheckCanStepEnd (EventContext context = null)
	{
		if (GuideConfig != null) {
            // Calls StepEnd directly, skipping the IsGuidingStep check that HandlerStepComplete
            // applies.
            StepEnd ();
		}
	}

	public override void StepProcess()
	{
		base.StepProcess();

		//检查预设定的指向箭头的位置是否点击，普通的指引引导
		EducationNode eduNode = EducationNode.Instance;
        eduNode.onTouchBegin.AddCapture(CheckCanStepEnd);
	}

	public override void StepEnd()
	{
        EducationNode eduNode = EducationNode.Instance;
        eduNode.onTouchBegin.RemoveCapture(CheckCanStepEnd);

        base.StepEnd();
	}

	public override void StepComplete()
	{
        EducationNode eduNode = EducationNode.Instance;
        eduNode.onTouchBegin.RemoveCapture(CheckCanStepEnd);

		base.StepComplete();
	}
}
