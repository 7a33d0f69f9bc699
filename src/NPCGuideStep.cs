using UnityEngine;
using FairyGUI;
using GuideUI;

/// <summary>
/// Base of the configured guide steps: drives the guide layer's NPC dialog and pointing hand.
/// In Process the dialog moves one state a frame: ShowInPrepare, ShowIn (slide-in playing),
/// ShowTextPrepare, ShowText, ShowTextEnd (waiting for completion). On completion the dialog
/// slides out (ShowOutPrepare, ShowOut) and the guide moves on once it is End.
/// </summary>
public class NPCGuideStep : GuideStep
{
    public NPCGuideStepStatus NPCStatus;

    /// <summary>
    /// Only a step with text of the NPC type shows the dialog.
    /// </summary>
    bool HadNPCDialog
    {
        get
        {
            return Config.NpcTextType == NPCTextType.NPCTextTypeNPC && !string.IsNullOrEmpty(Config.NpcText);
        }
    }

    /// <summary>
    /// An unset location puts the dialog at the bottom left.
    /// </summary>
    string Location
    {
        get
        {
            return string.IsNullOrEmpty(Config.NpcLocation) ? NPCLocation.NPCPositionLeftDown : Config.NpcLocation;
        }
    }

    /// <summary>
    /// True from the slide-in until the slide-out starts.
    /// </summary>
    bool IsDialogShown
    {
        get
        {
            return NPCStatus >= NPCGuideStepStatus.ShowIn && NPCStatus <= NPCGuideStepStatus.ShowTextEnd;
        }
    }

    public override void ResetStatus()
    {
        base.ResetStatus();
        NPCStatus = NPCGuideStepStatus.None;
    }

    public override void Start()
    {
        NPCStatus = NPCGuideStepStatus.None;
        base.Start();
    }

    public override void StepPrepare()
    {
        base.StepPrepare();
        if (HadNPCDialog)
        {
            Global.Instance.GuideLayer.NPCDialogAnimationPrepare(Location);
            NPCStatus = NPCGuideStepStatus.ShowInPrepare;
        }
    }

    public override void StepProcess()
    {
        base.StepProcess();
        PointToTarget();
    }

    protected override void ProcessUpdateStatus()
    {
        base.ProcessUpdateStatus();

        GuideNodeLayer guideLayer = Global.Instance.GuideLayer;
        switch (NPCStatus)
        {
            case NPCGuideStepStatus.ShowInPrepare:
                NPCStatus = NPCGuideStepStatus.ShowIn;
                guideLayer.PlayShowInAnimation(() =>
                {
                    // A step completed or stopped meanwhile keeps its own status.
                    if (NPCStatus == NPCGuideStepStatus.ShowIn)
                    {
                        NPCStatus = NPCGuideStepStatus.ShowTextPrepare;
                    }
                });
                break;
            case NPCGuideStepStatus.ShowTextPrepare:
                guideLayer.ReloadNPCDialogText(Config.NpcText, Location);
                NPCStatus = NPCGuideStepStatus.ShowText;
                break;
            case NPCGuideStepStatus.ShowText:
                NPCStatus = NPCGuideStepStatus.ShowTextEnd;
                break;
        }
    }

    /// <summary>
    /// While the dialog slides out the step stays Complete, so the next step starts one frame
    /// after the dialog is gone.
    /// </summary>
    public override void UpdateStatus()
    {
        if (Status == GuideStepStatus.Complete)
        {
            if (NPCStatus == NPCGuideStepStatus.ShowOutPrepare)
            {
                NPCStatus = NPCGuideStepStatus.ShowOut;
                Global.Instance.GuideLayer.PlayShowOutAnimation(Location, () =>
                {
                    if (NPCStatus == NPCGuideStepStatus.ShowOut)
                    {
                        NPCStatus = NPCGuideStepStatus.End;
                    }
                });
                return;
            }
            if (NPCStatus == NPCGuideStepStatus.ShowOut)
            {
                return;
            }
        }
        base.UpdateStatus();
    }

    public override void StepComplete()
    {
        bool dialogShown = IsDialogShown;
        base.StepComplete();
        // With NeedGuideEnd the base has already ended the guide and stopped the step (None).
        if (Status == GuideStepStatus.Complete)
        {
            NPCStatus = dialogShown ? NPCGuideStepStatus.ShowOutPrepare : NPCGuideStepStatus.End;
        }
    }

    /// <summary>
    /// The guide ends at once, so the dialog slides out without being waited for.
    /// </summary>
    public override void StepEnd()
    {
        if (IsDialogShown)
        {
            Global.Instance.GuideLayer.PlayShowOutAnimation(Location, () => { });
        }
        NPCStatus = NPCGuideStepStatus.End;
        base.StepEnd();
    }

    /// <summary>
    /// With a gesture type, the hand points at the target and the touch window and the
    /// background hole open over it (the hole moves there when the step has a background).
    /// </summary>
    void PointToTarget()
    {
        if (string.IsNullOrEmpty(Config.GesturesType))
        {
            return;
        }
        GObject target = FindTarget(Config.TargetName);
        if (target == null)
        {
            Debug.LogWarning(string.Format("guide.NPCGuideStep target not found: guideId:{0}, stepId:{1}, target:{2}",
                GuideConfig.Id, Config.Id, Config.TargetName));
            return;
        }
        GuideNodeLayer guideLayer = Global.Instance.GuideLayer;
        guideLayer.PlayGesturesNode(Config.GesturesType, true, false);
        guideLayer.PointToTarget(target, target, target, Config.HadBackground);
    }

    /// <summary>
    /// Walks the child names of the path, e.g. "topNode/settingBtn", down from EducationNode.
    /// </summary>
    static GObject FindTarget(string path)
    {
        GObject obj = EducationUI.EducationNode.Instance;
        if (obj == null || string.IsNullOrEmpty(path))
        {
            return null;
        }
        foreach (string name in path.Split('/'))
        {
            GComponent com = obj.asCom;
            obj = com == null ? null : com.GetChild(name);
            if (obj == null)
            {
                return null;
            }
        }
        return obj;
    }
}
