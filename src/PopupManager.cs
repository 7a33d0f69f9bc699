using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Shows the game's popups and keeps the ones on screen, queues the popups and animations that wait
/// for the screen to be free (PopupNodeOption / AnimationOption flags), and reloads scenes behind a
/// transition.
/// </summary>
public class PopupManager : SingletonData<PopupManager>
{
    private readonly List<IPopupWindow> _windows = new List<IPopupWindow>();
    private PopupNodeOption _popupOptions = PopupNodeOption.None;
    private AnimationOption _aniOptions = AnimationOption.None;
    private bool _hidingAll;

    /// <summary>
    /// Puts the window on the stage above the others. A window already shown is left as it is.
    /// </summary>
    public void ShowWindow(IPopupWindow window)
    {
        Window fairyWindow = (Window)window;
        if (fairyWindow.isDisposed || _windows.Contains(window))
        {
            return;
        }

        _windows.Add(window);
        fairyWindow.Show();
        RefreshBackground();
    }

    /// <summary>
    /// The shown window with this ResourceName (or class name), else null.
    /// </summary>
    public IPopupWindow GetWindow(string name)
    {
        foreach (IPopupWindow window in _windows)
        {
            if (window.ResourceName == name || window.GetType().Name == name)
            {
                return window;
            }
        }
        return null;
    }

    /// <summary>
    /// Takes every shown popup but except off the stage at once and disposes it.
    /// </summary>
    public void HideAllWindow(IPopupWindow except = null)
    {
        _hidingAll = true;
        try
        {
            foreach (IPopupWindow window in _windows.ToArray())
            {
                if (window != except)
                {
                    GRoot.inst.HideWindowImmediately((Window)window, true);
                }
            }
        }
        finally
        {
            _hidingAll = false;
        }
        RefreshBackground();
    }

    /// <summary>
    /// Called by a popup that left the stage: it is dropped, and the queue may show the next one.
    /// </summary>
    public void OnWindowHidden(IPopupWindow window)
    {
        _windows.Remove(window);
        if (_hidingAll)
        {
            return;
        }

        RefreshBackground();
        TriggerPopupOption(true);
    }

    /// <summary>
    /// The modal layer takes the background of the topmost popup.
    /// </summary>
    public void RefreshBackground()
    {
        IPopupWindow top = GRoot.inst.GetTopWindow() as IPopupWindow;
        if (top != null)
        {
            GRoot.inst.modalLayer.alpha = top.HasBackgroundAlphaChannel ? top.BackgroundAlpha : 0f;
        }
    }

    #region Popup options

    /// <summary>
    /// Queues a popup; queuing one already waiting does nothing more.
    /// </summary>
    public void AddPopupOption(PopupNodeOption option)
    {
        _popupOptions |= option;
    }

    /// <summary>
    /// Shows the queued popup. With checkShowing nothing is shown while a popup or the loading
    /// window is on screen; the queue goes on when that closes.
    /// </summary>
    public void TriggerPopupOption(bool checkShowing)
    {
        if (_hidingAll || _popupOptions == PopupNodeOption.None)
        {
            return;
        }
        if (checkShowing && (HasShowingWindow() || IsLoadingWindowShowing()))
        {
            return;
        }

        // The offline reward (OfflineRewardNode) is the only popup the game queues. It is zeroed
        // once claimed, so a request queued again meanwhile shows nothing.
        _popupOptions = PopupNodeOption.None;
        OfflineDataHandler offline = DataHandler<OfflineDataHandler>.Instance;
        if (offline.offlineAddGold > 0)
        {
            ShowWindow(new OfflineRewardWindow(offline.originOfflineAddGold, offline.offlineAddGold, offline.resourceGoldKey));
        }
    }

    /// <summary>
    /// Forgets windows that left the stage unnoticed (disposed before they were shown).
    /// </summary>
    private bool HasShowingWindow()
    {
        _windows.RemoveAll(window => !((Window)window).isShowing || ((Window)window).isDisposed);
        return _windows.Count > 0;
    }

    private bool IsLoadingWindowShowing()
    {
        foreach (GObject child in GRoot.inst.GetChildren())
        {
            if (child is LoadingWindow && !child.isDisposed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Told by the loading window once it is gone: the popups it held back may show now.
    /// </summary>
    public void CloseLoadingWindow()
    {
        TriggerPopupOption(true);
    }

    #endregion

    #region Animation options

    public void AddAnimation(AnimationOption option)
    {
        _aniOptions |= option;
    }

    /// <summary>
    /// Plays the queued animations, then lets the queued popups show. None of them has more than
    /// its log line here.
    /// </summary>
    public void TriggerAniOption()
    {
        if (_aniOptions != AnimationOption.None)
        {
            Debug.Log("PopupManager animation " + _aniOptions);
            _aniOptions = AnimationOption.None;
        }
        TriggerPopupOption(true);
    }

    #endregion

    #region Scenes

    /// <summary>
    /// Makes sceneName the current game scene and loads the game scene again under a transition.
    /// </summary>
    public void ReloadEducationScene(string sceneName)
    {
        Common.SetStringToUserDefaults(sceneName, SettingManager.CurrentSceneNameKey);
        ShowWindow(new TransitionWindow(SceneName.EDUCATION, TransitionType.Scene));
    }

    /// <summary>
    /// Closes every popup and goes back to the Loading scene, which starts the game over.
    /// </summary>
    public void ReloadLoadingScene()
    {
        HideAllWindow();
        _popupOptions = PopupNodeOption.None;
        _aniOptions = AnimationOption.None;
        Global.Instance.HiddenGuideLayerNode();
        Global.Instance.LoadNewScene(SceneName.LOADING);
    }

    #endregion
}
