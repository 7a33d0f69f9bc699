/*
 * Checks every half second during the process phase and completes the step once the popup named by
 * the step's resource name is showing.
 */
using UnityEngine;

/// <summary>
/// 检查弹窗是否开启
/// 主要用在 弹窗指引类型内
/// 需求：点击场景后，直接弹出UI，不会走完这一步引导
/// </summary>
public class PopupCheckGuideStep : NPCGuideStep
{

	private float _currentDelay;
	private float _delay;

	public PopupCheckGuideStep() : base()
	{
	}

	public override void StepProcess()
	{
		base.StepProcess();
		_currentDelay = 0;
		_delay = 0.5f;
	}

	protected override void ProcessUpdateStatus()
	{
		base.ProcessUpdateStatus();

		_currentDelay += Time.deltaTime;
		if (_currentDelay < _delay)
		{
			return;
		}
		// Resetting the timer makes the check repeat every 0.5 seconds until the popup appears.
		_currentDelay = 0;
		IPopupWindow popup = SingletonData<PopupManager>.Instance.GetWindow(Config.ResourceName);
		if (popup != null && popup.OnShowWindow)
		{
			HandlerStepComplete();
		}
	}
}
