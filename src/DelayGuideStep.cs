/*
 * Waits half a second of frame time after entering its process phase, then asks to complete the
 * step through HandlerStepComplete.
 */
using UnityEngine;

/// <summary>
/// 延迟的引导步骤
/// 主用用作 在触发后，等待加载屏的消失，然后继续引导
/// </summary>
public class DelayGuideStep : NPCGuideStep
{

	private float _currentDelay;
	private float _delay;

	public DelayGuideStep () : base ()
	{
	}

	public override void StepProcess ()
	{
		base.StepProcess ();
		_currentDelay = 0;
		_delay = 0.5f;
	}

	protected override void ProcessUpdateStatus ()
	{
		base.ProcessUpdateStatus ();

		_currentDelay += Time.deltaTime;
		if (_currentDelay >= _delay) {
			HandlerStepComplete ();
		}
	}
}
