using FairyGUI;
using UnityEngine;

/// <summary>
/// Session settings: which game scene is current, whether this is the first game scene since
/// login, the font for the language, sound switches, and the UI packages every scene shares.
/// </summary>
public class SettingManager : SingletonData<SettingManager>
{
    public const string CurrentSceneNameKey = "currentSceneName";
    public const string EnglishFont = "res/Fonts/LinotypeDINNextLTProBoldCondensed";
    public const string ChineseFont = "res/Fonts/SourceHanSansCN-Bold";

    /// <summary>
    /// Packages loaded for the whole session: alerts and shared nodes, buttons used by other
    /// packages, the network loading overlay and the guide layer.
    /// </summary>
    private static readonly string[] CommonPackages = { "CommonUI", "ButtonUI", "NetworkLoadingUI", "GuideUI" };

    private bool _bound;
    private bool _commonPackageAdded;
    private int _sceneLoadCount;

    public string currentSceneName { get; private set; } = EduScene.Main;

    /// <summary>
    /// True for the first game scene after the Loading scene, false when it is loaded again.
    /// </summary>
    public bool firstLogin { get; private set; } = true;

    /// <summary>
    /// Called by the Loading scene each time it runs: a new session starts.
    /// </summary>
    public void Awake()
    {
        _sceneLoadCount = 0;
        firstLogin = true;
        currentSceneName = StoredSceneName();
    }

    /// <summary>
    /// Applies the stored language font and sound switches.
    /// </summary>
    public void Start()
    {
        SetDefaultFont(Common.GetCurrentLanguage());
        SoundManager.configMusic();
        SoundManager.configSFX();
        if (SoundManager.getSFXSwitchSetting())
        {
            GRoot.inst.EnableSound();
        }
        else
        {
            GRoot.inst.DisableSound();
        }
    }

    /// <summary>
    /// Called as the game scene loads: reads the current scene name, counts the load and reloads
    /// the per-scene configs and player data (e.g. "event1_fish") for that scene.
    /// </summary>
    public void ReloadCurrentSceneData()
    {
        firstLogin = _sceneLoadCount == 0;
        _sceneLoadCount++;
        currentSceneName = StoredSceneName();
        foreach (IDataHandler handler in ConfigHandler<ModuleManager>.Instance.moduleDatas.Values)
        {
            handler.ReloadConfigByPrefix();
            handler.ReloadUserDataByPrefix();
        }
    }

    /// <summary>
    /// Forgets the session and the stored scene, as for a fresh install.
    /// </summary>
    public void CleanCacheData()
    {
        Common.SetStringToUserDefaults(EduScene.Main, CurrentSceneNameKey);
        currentSceneName = EduScene.Main;
        _sceneLoadCount = 0;
        firstLogin = true;
    }

    /// <summary>
    /// Binds every package's classes (once), then loads the common packages. A second call before
    /// RemoveCommonPackage does nothing.
    /// </summary>
    public void AddCommonPackage()
    {
        if (!_bound)
        {
            _bound = true;
            BindAll();
        }

        if (_commonPackageAdded)
        {
            return;
        }
        _commonPackageAdded = true;
        foreach (string name in CommonPackages)
        {
            CacheManager.AddPackage(name);
        }
    }

    public void RemoveCommonPackage()
    {
        _commonPackageAdded = false;
        foreach (string name in CommonPackages)
        {
            CacheManager.RemovePackage(name);
        }
    }

    /// <summary>
    /// English uses the DIN font, other languages Source Han Sans.
    /// </summary>
    public void SetDefaultFont(string lang)
    {
        UIConfig.defaultFont = lang == "en" ? EnglishFont : ChineseFont;
    }

    private static string StoredSceneName()
    {
        string sceneName = Common.StringFromUserDefaults(CurrentSceneNameKey);
        return string.IsNullOrEmpty(sceneName) ? EduScene.Main : sceneName;
    }

    /// <summary>
    /// Registers the generated classes of every package before any of their objects is made; only
    /// the Loading package binds itself (LoadingController).
    /// </summary>
    private static void BindAll()
    {
        CommonUI.CommonUIBinder.BindAll();
        ButtonUI.ButtonUIBinder.BindAll();
        NetworkLoadingUI.NetworkLoadingUIBinder.BindAll();
        GuideUI.GuideUIBinder.BindAll();
        RewardGetUI.RewardGetUIBinder.BindAll();
        TransitionUI.TransitionUIBinder.BindAll();
        EducationUI.EducationUIBinder.BindAll();
        EducationBgUI.EducationBgUIBinder.BindAll();
        EducationmainUI.EducationmainUIBinder.BindAll();
        SettingUI.SettingUIBinder.BindAll();
        AddGoldPropUI.AddGoldPropUIBinder.BindAll();
        ComingSoonUI.ComingSoonUIBinder.BindAll();
        OfflineRewardUI.OfflineRewardUIBinder.BindAll();
        LevelUpUI.LevelUpUIBinder.BindAll();
        SpeedupUI.SpeedupUIBinder.BindAll();
        ShopProductUI.ShopProductUIBinder.BindAll();
        TestUI.TestUIBinder.BindAll();
        RebirthUI.RebirthUIBinder.BindAll();
        RateUI.RateUIBinder.BindAll();
    }
}
