using System;
using System.Collections;
using System.IO;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's one object that outlives scene loads: application focus and pause events, scene
/// changes, screen adaptation, and the overlays kept on GRoot across scenes (network loading,
/// locus animations, guide layer). Made on first access.
/// </summary>
public class Global : MonoBehaviour
{
    private static Global _instance;

    private NetworkLoadingUI.NetworkLoadingNode _loadingNode;
    private CommonUI.LocusAnimationNode _locusAnimationNode;
    private GuideUI.GuideNodeLayer _guideLayer;

    /// <summary>
    /// The GameObject "Global", kept across scene loads.
    /// </summary>
    public static Global Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("Global");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<Global>();
            }
            return _instance;
        }
    }

    public event Action<bool> OnFocus;
    public event Action<bool> OnPause;

    public GlobalControlType controlType { get; set; } = GlobalControlType.User;

    public GlobalSceneType sceneType { get; set; }

    /// <summary>
    /// Set by adapterIPhoneX.
    /// </summary>
    public bool isIPhoneX { get; private set; }

    public Vector2 GRootWH
    {
        get { return GRoot.inst.size; }
    }

    /// <summary>
    /// The network loading overlay, hidden until a request shows it.
    /// </summary>
    public GComponent loadingNode
    {
        get { return _loadingNode; }
    }

    public GuideUI.GuideNodeLayer GuideLayer
    {
        get { return _guideLayer; }
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// Adds or removes the FPS overlay when CommonConfig.canShowFPS changes (GAME_SHOW_FPS, the
    /// test menu's switch).
    /// </summary>
    private void Update()
    {
        FPSDisplay fpsDisplay = GetComponent<FPSDisplay>();
        if (CommonConfig.canShowFPS && fpsDisplay == null)
        {
            gameObject.AddComponent<FPSDisplay>();
        }
        else if (!CommonConfig.canShowFPS && fpsDisplay != null)
        {
            Destroy(fpsDisplay);
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if (OnFocus != null)
        {
            OnFocus(focusStatus);
        }
    }

    /// <summary>
    /// A paused application has no focus either, so the focus listeners (saves, the offline
    /// stamp) hear of it as they do on a phone, where pausing follows losing focus.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (OnPause != null)
        {
            OnPause(pauseStatus);
        }
        OnApplicationFocus(!pauseStatus);
    }

    /// <summary>
    /// Quitting loses the focus for good.
    /// </summary>
    private void OnApplicationQuit()
    {
        OnApplicationFocus(false);
    }

    #region Scene

    public void LoadNewScene(SceneName sceneName)
    {
        Debug.Log("Global LoadNewScene " + sceneName);
        SceneManager.LoadScene((int)sceneName);
    }

    /// <summary>
    /// Frees unused assets, then calls back once that is done.
    /// </summary>
    public void UnloadUnusedAssets(Action callback)
    {
        StartCoroutine(CorUnloadUnusedAssets(callback));
    }

    private IEnumerator CorUnloadUnusedAssets(Action callback)
    {
        AsyncOperation operation = Resources.UnloadUnusedAssets();
        while (!operation.isDone)
        {
            yield return null;
        }
        callback();
    }

    #endregion

    #region Screen

    /// <summary>
    /// No full-screen skeleton animation is scaled to the screen here, so there is nothing to set.
    /// </summary>
    public void SetFullScreenSaScale()
    {
    }

    public void adapterIPhoneX()
    {
        isIPhoneX = Common.CheckIsIPhone10();
    }

    #endregion

    #region Overlays

    /// <summary>
    /// Made once, from the NetworkLoadingUI package, hidden.
    /// </summary>
    public void CreateNetworkLoadingNode()
    {
        if (_loadingNode != null && !_loadingNode.isDisposed)
        {
            return;
        }

        _loadingNode = NetworkLoadingUI.NetworkLoadingNode.CreateInstance();
        _loadingNode.SetSize(GRoot.inst.width, GRoot.inst.height);
        _loadingNode.show = false;
        _loadingNode.visible = false;
        GRoot.inst.AddChild(_loadingNode);
    }

    /// <summary>
    /// Puts the network loading overlay back on top of GRoot at full size, over the new scene's UI.
    /// </summary>
    public void UpdateLoadingNodeView()
    {
        if (_loadingNode == null || _loadingNode.isDisposed)
        {
            return;
        }

        _loadingNode.SetSize(GRoot.inst.width, GRoot.inst.height);
        GRoot.inst.AddChild(_loadingNode);
    }

    /// <summary>
    /// Made once, from the CommonUI package; it lets touches through.
    /// </summary>
    public void CreateLocusAnimationNode()
    {
        if (_locusAnimationNode != null && !_locusAnimationNode.isDisposed)
        {
            return;
        }

        _locusAnimationNode = (CommonUI.LocusAnimationNode)UIPackage.CreateObject("CommonUI", "LocusAnimationNode");
        _locusAnimationNode.SetSize(GRoot.inst.width, GRoot.inst.height);
        _locusAnimationNode.touchable = false;
        GRoot.inst.AddChild(_locusAnimationNode);
    }

    /// <summary>
    /// Makes the guide layer from the GuideUI package if there is none (hidden until a guide step
    /// shows it), and puts it on top of GRoot, so a starting guide covers the windows shown.
    /// </summary>
    public void CreateGuideLayerNode()
    {
        if (_guideLayer == null || _guideLayer.isDisposed)
        {
            _guideLayer = GuideUI.GuideNodeLayer.CreateInstance();
            _guideLayer.SetSize(GRoot.inst.width, GRoot.inst.height);
            _guideLayer.visible = false;
        }

        GRoot.inst.AddChild(_guideLayer);
    }

    public void HiddenGuideLayerNode()
    {
        if (_guideLayer != null && !_guideLayer.isDisposed)
        {
            _guideLayer.visible = false;
        }
    }

    public void RemoveGuideLayerNode()
    {
        if (_guideLayer != null)
        {
            _guideLayer.Dispose();
            _guideLayer = null;
        }
    }

    #endregion

    #region Avatar

    public string GetUserAvatarPath(string userId)
    {
        return Path.Combine(AvatarDirectory, string.Format("user_{0}.png", userId));
    }

    public string GetPlatformAvatarPath(string platformKey, string platformId)
    {
        return Path.Combine(AvatarDirectory, string.Format("{0}_{1}.png", platformKey, platformId));
    }

    /// <summary>
    /// Writes the image file, making its folder if needed.
    /// </summary>
    public void SaveAvatarImagePath(byte[] bytes, string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
    }

    private static string AvatarDirectory
    {
        get { return Path.Combine(Application.persistentDataPath, "Avatar"); }
    }

    #endregion
}
