/*
 * A dialogue step whose prepare phase runs at most once until it completes or ends, and does
 * nothing if the step was stopped.
 */
using UnityEngine;

public class NPCDialogueStep : NPCGuideStep
{
	private bool _doPrepare;

	public NPCDialogueStep() : base()
	{
	}

	public override void StepPrepare()
	{
		if (!_doPrepare)
		{
			_doPrepare = true;
			if (_isDestroyed)
			{
				return;
			}
			base.StepPrepare();
		}
	}
    #region 退出操作
    public override void StepComplete()
	{
		_doPrepare = false;
		base.StepComplete();
	}

	public override void StepEnd()
	{
		_doPrepare = false;
		base.StepEnd();
	}
    #endregion
}
