/*
 * Full-screen popup shown while switching scenes. OnInit subscribes to SceneManager events and a
 * close notification, and Dispose unsubscribes them and releases the UI package. When the window
 * is shown, loadTransition hides the other windows and does one of two things. It either loads the
 * BOOT scene, whose load then unloads assets and loads the target scene, or it unloads unused
 * assets and marks the window closable directly. checkCloseWindow, run on the notification or
 * after the direct path, closes the window after a 0.25-second delay, but only once _canClose is
 * set.
 */
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using TransitionUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionWindow : PopupWindow<TransitionNode>
{
    /// <summary>
    /// Posting this notification asks the window to close; it only takes effect once _canClose is
    /// true.
    /// </summary>
    public const string TransitionCloseWindowNotification = "TransitionCloseWindowNotification";
    
    /// <summary>
    /// Target scene; NONE is the default when no scene is given.
    /// </summary>
    private SceneName _sceneName = SceneName.NONE;

    /// <summary>
    /// A value of 0 routes the transition through the BOOT scene. Any other value skips scene
    /// loading and only unloads unused assets.
    /// </summary>
    private int _type;
    /// <summary>
    /// Gate for checkCloseWindow, set either by a non-BOOT scene load or by loadNewSceneWindow.
    /// </summary>
    private bool _canClose;
    private BaseUISource _uiSource;

    public TransitionWindow(SceneName sceneName = SceneName.NONE, int type = 0)
    {
        _sceneName = sceneName;
        _type = type;

        _uiSource = new BaseUISource(true, "TransitionUI");
        Debug.Log("Profile TransitionWindow Construct " + Time.realtimeSinceStartup);

        AddUISource(_uiSource);
        Debug.Log("Profile TransitionWindow AddUISource " + Time.realtimeSinceStartup);

        ClosePopupTriggerGuide = false;
        PackageName = "TransitionUI";
        ResourceName = "TransitionNode";
        NeedCheckIPhoneX = true;
    }

    public override void Dispose()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;

        _uiSource.RemovePackage();

        NotificationCenter.Default.RemoveRegister(TransitionCloseWindowNotification, this, null);

        base.Dispose();
    }

    protected override void OnInit()
    {
        Debug.Log("Profile TransitionWindow OnInit " + Time.realtimeSinceStartup);

        base.OnInit();

        ProhibitAppQuit = false;
        CanAppQuit = false;

        Debug.Log("Profile TransitionWindow base OnInit " + Time.realtimeSinceStartup);

        HasBackgroundAlphaChannel = false;
        // Reset here so that a close notification arriving before the new scene is ready does
        // nothing.
        _canClose = false;

        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.sceneUnloaded += OnSceneUnloaded;
        SceneManager.activeSceneChanged += OnActiveSceneChanged;

        NotificationCenter.Default.Register(TransitionCloseWindowNotification, this, delegate { checkCloseWindow(); });
    }

    protected override void OnShown()
    {
        base.OnShown();
        if (_sceneName != SceneName.NONE)
        {
            loadTransition();
        }
        else
        {
            loadTransition();
        }
    }

    protected override void DoShowAnimation()
    {
        _mainNode.bg.alpha = 0.8f;

        // Fades the background from 0.8 to full opacity over 0.1 seconds, then calls OnShown,
        // which starts the transition.
        FairyGUIAction.CreateSequence(this, true).Append(_mainNode.bg.DoTweenFade(1, 0.1f))
            .AppendCallback(() => { OnShown(); });
    }

    protected override void DoHideAnimation()
    {
        _mainNode.bg.alpha = 1f;

        // Fades out over 0.1 seconds before CloseAndDispose, so the unsubscribes in Dispose happen
        // after the fade.
        FairyGUIAction.CreateSequence(this, true).Append(_mainNode.bg.DoTweenFade(0, 0.1f))
            .AppendCallback(() => { CloseAndDispose(); });
    }

    private void closePopupWindow()
    {
        ClosePopupWindow(false, true);
    }

    private void OnSceneUnloaded(Scene scene)
    {
        Debug.Log("Profile TransitionWindow OnSceneUnloaded " + Time.realtimeSinceStartup);
        Debug.LogFormat("SceneUnloaded {0}", ((SceneName) scene.buildIndex).ToString());
    }

    private void OnActiveSceneChanged(Scene previousScene, Scene scene)
    {
        Debug.Log("Profile TransitionWindow OnActiveSceneChanged " + Time.realtimeSinceStartup);
        SceneName sceneName = (SceneName) scene.buildIndex;
        Debug.LogFormat("ActiveSceneChanged from {0} to {1}",
            ((SceneName) previousScene.buildIndex).ToString(),
            sceneName);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SceneName sceneName = (SceneName) scene.buildIndex;

        Debug.Log("Profile TransitionWindow OnSceneLoaded " + Time.realtimeSinceStartup);
        Debug.LogFormat("SceneLoaded buildIndex {0} mode {1}", sceneName, mode);
        // Arriving in BOOT is an intermediate step: assets are unloaded and then the stored target
        // scene is loaded. When that load raises sceneLoaded, this handler takes the other branch.
        if (sceneName == SceneName.BOOT)
        {
            Global.Instance.UnloadUnusedAssets(delegate { Global.Instance.LoadNewScene(_sceneName); });
        }
        else
        {
            // Closing still waits for the close notification, because this handler does not call
            // checkCloseWindow itself.
            _canClose = true;
        }
    }

    private void loadTransition()
    {
        PopupManager.Instance.HideAllWindow(this);
        if (_type == 0)
        {
            Global.Instance.LoadNewScene(SceneName.BOOT);
        }
        else
        {
            Global.Instance.UnloadUnusedAssets(delegate { loadNewSceneWindow(); });
        }
    }

    private void loadNewSceneWindow()
    {
        // The direct path sets the flag and checks for closing itself, since no scene load follows
        // it.
        _canClose = true;
        if (_sceneName == SceneName.EDUCATION)
        {
            GameSoundManager.playMusic("EducationBGM", 1f, 0);
        }

        checkCloseWindow();
    }

    private void checkCloseWindow()
    {
        if (_canClose)
        {
            if (_sceneName == SceneName.NONE)
            {
                // The 0.25-second delay runs before ClosePopupWindow(false, true).
                FairyGUIAction.CreateSequence(this, true).AppendInterval(0.25f).OnComplete(closePopupWindow);
            }
            else
            {
                FairyGUIAction.CreateSequence(this, true).AppendInterval(0.25f).OnComplete(closePopupWindow);
            }
        }
    }
}
