/*
 * Shows a full-screen modal loading window that stays up during scene changes. OnInit subscribes
 * to SceneManager events, and each scene load records that scene's name and allows closing. A
 * later LoadingCloseWindowNotification closes the window only if the recorded name matches
 * _sceneName. Dispose removes every subscription and the notification registration. Removal from
 * the stage tells PopupManager to resume popups. Hiding goes through CloseLoadingWindow, which
 * also informs PopupManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FairyGUI;
using LoadingUI;
using GameLib.NotificationCenter;

public class LoadingWindow : Window
{

    public const string LoadingCloseWindowNotification = "LoadingCloseWindowNotification";
    /// <summary>
    /// The only scene whose load lets the notification close the window; it is never reassigned
    /// here.
    /// </summary>
    private SceneName _sceneName = SceneName.DRAW;
    private BaseUISource _uiSource;
    private bool _canClose;
    private string _closeName;
    private bool _isIPhoneX;
    private LoadingUI.LoadingNode _mainNode;
    public LoadingWindow()
    {
        _uiSource = new BaseUISource(true, "LoadingUI", "CommonUI");
        AddUISource(_uiSource);
        PackageName = "LoadingUI";
        ResourceName = "LoadingNode";
    }

    public string PackageName
    {
        set;
        get;
    }

    public string ResourceName
    {
        set;
        get;
    }

    public override void Dispose()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;
        _uiSource.RemovePackage();
        onRemovedFromStage.Remove(OnRemovedFromStageEvent);
        NotificationCenter.Default.RemoveRegister(LoadingCloseWindowNotification, this, null);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        onRemovedFromStage.Add(OnRemovedFromStageEvent);
        // GRoot has one shared modal layer, so this alpha also applies to later modal windows.
        GRoot.inst.modalLayer.alpha = 0.3f;
        this.modal = true;
        contentPane = UIPackage.CreateObject(PackageName, ResourceName).asCom;
        _isIPhoneX = Common.CheckIsIPhone10();
        if (_isIPhoneX)
        {

            // For example, with a root height of 2000, a top height of 100 and a bottom height of
            // 80, the pane is 1820 tall and placed at y = 100.
            contentPane.SetSize(GRoot.inst.size.x, GRoot.inst.size.y - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
            xy = new Vector2(0, ScreenParams.IphoneXTopHeight);
        }
        else
        {
            contentPane.size = GRoot.inst.size;
        }


        _mainNode = contentPane as LoadingUI.LoadingNode;

        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.sceneUnloaded += OnSceneUnloaded;
        SceneManager.activeSceneChanged += OnActiveSceneChanged;

        // A notification that arrives before any scene has loaded finds _canClose false and is
        // ignored.
        NotificationCenter.Default.Register(LoadingCloseWindowNotification, this, (NotificationMessage msg) =>
        {
            if (_canClose && _closeName != null && _closeName == ObjectConvert.toString(_sceneName))
            {
                ClosePopupWindow();
            }
        });

    }

    public void OnRemovedFromStageEvent()
    {
        SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
    }


    private void ClosePopupWindow()
    {
        // Unlike CloseLoadingWindow, this path does not call PopupManager.CloseLoadingWindow.
        CloseAndDispose();
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        var sceneTmp = (SceneName)(scene.buildIndex);

        Debug.LogFormat("SceneLoaded buildIndex {0} mode {1}", sceneTmp, mode);
        _canClose = true;
        // Overwritten by each load, so only the most recent scene decides whether the notification
        // closes the window.
        _closeName = ObjectConvert.toString(sceneTmp);

    }

    void OnSceneUnloaded(Scene scene)
    {
        Debug.LogFormat("SceneUnloaded {0}", ((SceneName)(scene.buildIndex)).ToString());
    }

    void OnActiveSceneChanged(Scene previousScene, Scene scene)
    {
        var sceneTmp = (SceneName)(scene.buildIndex);
        Debug.LogFormat("ActiveSceneChanged from {0} to {1}",
            ((SceneName)(previousScene.buildIndex)).ToString(),
            sceneTmp);
    }

    protected override void DoShowAnimation()
    {
        // Skips any animation and marks the window shown straight away.
        OnShown();
    }

    protected override void DoHideAnimation()
    {
        CloseLoadingWindow();
    }

    private void CloseLoadingWindow()
    {
        Debug.Log("CloseLoadingWindow");
        CloseAndDispose();
        SingletonData<PopupManager>.Instance.CloseLoadingWindow();
    }

    private void CloseAndDispose()
    {
        // Passing true makes FairyGUI dispose the window as it hides it, which in turn runs the
        // unsubscriptions in Dispose.
        root.HideWindowImmediately(this, true);
    }
}
