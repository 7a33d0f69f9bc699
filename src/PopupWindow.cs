using System.Collections.Generic;
using EducationUI;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

/// <summary>
/// Base of the game's popups: a full-screen modal window whose content is the component
/// PackageName/ResourceName, typed T. It wires the close buttons found by name, fades in and out,
/// reports itself to PopupManager and posts the PopupWindow show and hide notifications with its
/// ResourceName.
/// </summary>
public class PopupWindow<T> : Window, IPopupWindow where T : GComponent
{
    public const float ShowDuration = 0.15f;
    public const float HideDuration = 0.1f;

    /// <summary>
    /// Names of the children that close the window, looked up on the main node and on its
    /// "adapterNode" child.
    /// </summary>
    private static readonly string[] CloseButtonNames = { "closeButton", "fullScreenCloseButton" };

    protected T _mainNode;

    private bool _closing;
    private bool _disposeOnHide = true;
    private readonly List<OnRemovedFromStageEvent> _removedFromStageEvents = new List<OnRemovedFromStageEvent>();

    public PopupWindow()
    {
        HasBackgroundAlphaChannel = true;
        BackgroundAlpha = 0.6f;
        CanAppQuit = true;
        ClosePopupTriggerGuide = true;
    }

    public string PackageName { get; set; }

    public string ResourceName { get; set; }

    /// <summary>
    /// Whether the modal layer under the window is dimmed (to BackgroundAlpha) or clear.
    /// </summary>
    public bool HasBackgroundAlphaChannel { get; set; }

    public float BackgroundAlpha { get; set; }

    /// <summary>
    /// Whether the back key may close the window; ProhibitAppQuit overrides it.
    /// </summary>
    public bool CanAppQuit { get; set; }

    public bool ProhibitAppQuit { get; set; }

    /// <summary>
    /// True from the end of the show animation until the window leaves the stage.
    /// </summary>
    public bool OnShowWindow { get; set; }

    public bool CanShowTopResource { get; set; }

    /// <summary>
    /// Whether closing the window posts the hide notifications that guide steps wait for.
    /// </summary>
    public bool ClosePopupTriggerGuide { get; set; }

    /// <summary>
    /// Whether the content leaves room for the iPhone X safe areas.
    /// </summary>
    public bool NeedCheckIPhoneX { get; set; }

    public T mainNode
    {
        get { return _mainNode; }
    }

    public GComponent MainNode
    {
        get { return _mainNode; }
    }

    protected EducationNode educationNode
    {
        get { return EducationNode.Instance; }
    }

    protected EducationData educationData
    {
        get { return EducationNode.Instance.mainData; }
    }

    public bool CanQuit()
    {
        return CanAppQuit && !ProhibitAppQuit;
    }

    /// <summary>
    /// The game's popups show no top resource bar of their own, so there is nothing to refresh.
    /// </summary>
    public virtual void reloadTopResource()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();

        contentPane = UIPackage.CreateObject(PackageName, ResourceName).asCom;
        _mainNode = contentPane as T;
        modal = true;

        Vector2 rootSize = GRoot.inst.size;
        SetSize(rootSize.x, rootSize.y);
        xy = Vector2.zero;
        if (NeedCheckIPhoneX && Global.Instance.isIPhoneX)
        {
            contentPane.SetSize(rootSize.x, rootSize.y - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
            contentPane.xy = new Vector2(0, ScreenParams.IphoneXTopHeight);
        }
        else
        {
            contentPane.size = rootSize;
            contentPane.xy = Vector2.zero;
        }

        AddCloseButtons(contentPane);
        GComponent adapterNode = contentPane.GetChild("adapterNode") as GComponent;
        if (adapterNode != null)
        {
            AddCloseButtons(adapterNode);
        }
    }

    private void AddCloseButtons(GComponent node)
    {
        foreach (string name in CloseButtonNames)
        {
            GObject button = node.GetChild(name);
            if (button != null)
            {
                button.onClick.Add(CloseBtnEvent);
            }
        }
    }

    /// <summary>
    /// Fades the content in, then OnShown.
    /// </summary>
    protected override void DoShowAnimation()
    {
        contentPane.alpha = 0;
        FairyGUIAction.CreateSequence(this, true).Append(contentPane.DoTweenFade(1, ShowDuration))
            .AppendCallback(() => { OnShown(); });
    }

    /// <summary>
    /// Fades the content out, then hides the window and disposes it unless ClosePopupWindow said
    /// otherwise.
    /// </summary>
    protected override void DoHideAnimation()
    {
        FairyGUIAction.CreateSequence(this, true).Append(contentPane.DoTweenFade(0, HideDuration))
            .AppendCallback(() =>
            {
                if (_disposeOnHide)
                {
                    CloseAndDispose();
                }
                else
                {
                    HideImmediately();
                }
            });
    }

    protected override void OnShown()
    {
        base.OnShown();
        OnShowWindow = true;
        NotificationCenter.Default.Post(GuideNotification.PopupWindowOnShowNotification, this, ResourceName);
    }

    /// <summary>
    /// Runs when the window leaves the stage, however it was closed: the callbacks given to
    /// addRemovedFromStageEvent run once each, then PopupManager may show the next popup.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        OnShowWindow = false;
        _closing = false;
        if (ClosePopupTriggerGuide)
        {
            NotificationCenter.Default.Post(GuideNotification.PopupWindowOnHideNotification, this, ResourceName);
        }

        OnRemovedFromStageEvent[] events = _removedFromStageEvents.ToArray();
        _removedFromStageEvents.Clear();
        foreach (OnRemovedFromStageEvent removedEvent in events)
        {
            removedEvent();
        }

        SingletonData<PopupManager>.Instance.OnWindowHidden(this);
    }

    /// <summary>
    /// The close button's action: closes with the hide animation and disposes.
    /// </summary>
    public virtual void CloseBtnEvent()
    {
        CloseWindowDoEvent();
    }

    /// <summary>
    /// Closes the window; the callback runs once it has left the stage.
    /// </summary>
    public virtual void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
    {
        addRemovedFromStageEvent(removedFromStageEvent);
        ClosePopupWindow(false, true);
    }

    public void addRemovedFromStageEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
    {
        if (removedFromStageEvent != null)
        {
            _removedFromStageEvents.Add(removedFromStageEvent);
        }
    }

    /// <summary>
    /// Closes at once, or through the hide animation; dispose says whether the window is disposed
    /// or only hidden. A window already closing ignores the call.
    /// </summary>
    public void ClosePopupWindow(bool immediately, bool dispose)
    {
        if (_closing || isDisposed)
        {
            return;
        }

        if (!isShowing)
        {
            if (dispose)
            {
                Dispose();
            }
            return;
        }

        _closing = true;
        _disposeOnHide = dispose;
        if (ClosePopupTriggerGuide)
        {
            NotificationCenter.Default.Post(GuideNotification.PopupWindowWillHideNotification, this, ResourceName);
        }

        if (immediately)
        {
            if (dispose)
            {
                CloseAndDispose();
            }
            else
            {
                HideImmediately();
            }
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Takes the window off the stage at once and disposes it.
    /// </summary>
    public void CloseAndDispose()
    {
        GRoot.inst.HideWindowImmediately(this, true);
    }
}
