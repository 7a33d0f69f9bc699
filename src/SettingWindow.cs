using System;
using System.Collections.Generic;
using CommonUI;
using EducationUI;
using FairyGUI;
using GamePurchasing;
using Crosstales.BWF.Manager;
using GameSDK;
using GameLib;
using UnityEngine;

/// <summary>
/// Popup for language, music, sound, subscription restore and cancel, support mail and renaming the
/// restaurant; the interface comes from the "SettingUI" package.
/// </summary>
public class SettingWindow : PopupWindow<SettingUI.SettingMainNode>
{
    private BaseUISource _uiSource;
    /// <summary>
    /// Kept from OnInit in the same order as the picker's items and values, so an index in one
    /// matches the other.
    /// </summary>
    private List<LocalizableConfig> _languageList;

    public SettingWindow()
    {
        _uiSource = new BaseUISource(true, "SettingUI");
        AddUISource(_uiSource);
        PackageName = "SettingUI";
        ResourceName = "SettingMainNode";
    }

    /// <summary>
    /// The package is removed before base disposal so the window's own source is released first.
    /// </summary>
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        mainNode.adapterNode.mainNode.languageBtn.onChanged.Add(LanguageBtnEvent);
        string currentLanguage = Common.GetCurrentLanguage();
        _languageList = ConfigHandler<LocalizableDataHandler>.Instance.GetLanguageList();
        List<string> titles = new List<string>();
        List<string> fileNames = new List<string>();
        // Stays 0 when no entry matches the current language, so the first listed language is then
        // shown as selected.
        int selectedIndex = 0;
        int number = 0;
        foreach (LocalizableConfig localizableConfig in _languageList)
        {
            titles.Add(Common.LocalizedStringForKey(localizableConfig.Title));
            fileNames.Add(localizableConfig.FileName);
            if (localizableConfig.FileName == currentLanguage)
            {
                selectedIndex = number;
            }

            number++;
        }

        // Items and values must have the same length and order; the selected value is read back as
        // a file name in LanguageBtnEvent.
        mainNode.adapterNode.mainNode.languageBtn.items = titles.ToArray();
        mainNode.adapterNode.mainNode.languageBtn.values = fileNames.ToArray();
        mainNode.adapterNode.mainNode.languageBtn.selectedIndex = selectedIndex; //设置默认的选中index

        mainNode.adapterNode.mainNode.musicBtn.onClick.Add(MusicBtnEvent);
        mainNode.adapterNode.mainNode.soundBtn.onClick.Add(SoundEffectBtnEvent);
        ReloadGameVoiceView();

        mainNode.adapterNode.mainNode.restireBtn.onClick.Add(RestoreBtnEvent);
        mainNode.adapterNode.mainNode.cancelSubscriptionBtn.onClick.Add(CancelSubscriptionBtnEvent);

        mainNode.adapterNode.mainNode.supportBtn.onClick.Add(GotoFeedback); //邮件客服

        ReloadNameView();

        mainNode.adapterNode.mainNode.userNameNode.onClick.Add(UpdateNameEvent);
        mainNode.adapterNode.mainNode.userNameNode.userNameLabel.inputTextField.onSubmit.Add(onSubmitEvent);
        mainNode.adapterNode.mainNode.userNameNode.userNameLabel.onFocusOut.Add(onFocusOutEvent);

        mainNode.adapterNode.mainNode.userNameNode.visible = false;
        // Each platform's settings page: "ios" on iOS, "android" elsewhere.
#if UNITY_IOS
        mainNode.adapterNode.mainNode.status.selectedPage = "ios";
#else
        mainNode.adapterNode.mainNode.status.selectedPage = "android";
#endif
    }

    private void ReloadNameView()
    {
        string userName = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.restaurantName;
        mainNode.adapterNode.mainNode.userNameNode.userNameLabel.text = userName;
    }

    private void UpdateNameEvent()
    {
        // While the name is being edited the window cannot close: app quit and both close buttons
        // are blocked until focus leaves the field.
        CanAppQuit = false;

        mainNode.adapterNode.fullScreenCloseButton.touchable = false;
        mainNode.adapterNode.closeButton.touchable = false;

        mainNode.adapterNode.mainNode.userNameNode.userNameLabel.touchable = true;
        // Puts the caret after the last character so typing appends to the current name.
        mainNode.adapterNode.mainNode.userNameNode.userNameLabel.caretPosition = mainNode.adapterNode.mainNode.userNameNode.userNameLabel.text.Length;
        mainNode.adapterNode.mainNode.userNameNode.userNameLabel.RequestFocus();
    }

    private void onSubmitEvent(EventContext context)
    {
        ModifiedName(mainNode.adapterNode.mainNode.userNameNode.userNameLabel.text);
    }


    /// <summary>
    /// Undoes the locks set in UpdateNameEvent and commits the typed name, so leaving the field
    /// also saves it.
    /// </summary>
    private void onFocusOutEvent(EventContext context)
    {
        CanAppQuit = true;

        mainNode.adapterNode.fullScreenCloseButton.touchable = true;
        mainNode.adapterNode.closeButton.touchable = true;

        ModifiedName(mainNode.adapterNode.mainNode.userNameNode.userNameLabel.text);
    }

    /// <summary>
    /// Empty or null names are ignored silently; a rejected name restores the stored one in the
    /// label before the notice is shown.
    /// </summary>
    private void ModifiedName(string name)
    {
        if (name == null || name == string.Empty)
        {
            return;
        }

        bool contains = BadWordManager.Contains(name);
        if (contains)
        {
            ReloadNameView();
            EducationNode.Instance.showNoticeInformationNodeByErrorCode(ServerErrorCode.ILLEGAL_NAME);

            return;
        }

        // The limit counts UTF-8 bytes, not characters: "Café" is 5 bytes, and 7 three-byte
        // characters (21 bytes) are already too long.
        int nameLength = StringConvert.GetUTF8Length(name);
        if (nameLength > 20 || nameLength <= 0)
        {
            ReloadNameView();
            EducationNode.Instance.showNoticeInformationNodeByErrorCode(ServerErrorCode.ILLEGAL_NAME);
            return;
        }

        DataHandler<UserBaseDataHandler>.Instance.UpdateRestaurantName(name);
        ReloadNameView();

        EducationNode.Instance.updateUserNameUI();
        EducationNode.Instance.showNoticeInformationNodeByString(Common.LocalizedStringForKey("modified successful!"));
    }

    private void LanguageBtnEvent()
    {
        this.ChangeLanguage(mainNode.adapterNode.mainNode.languageBtn.value);
    }

    /// <summary>
    /// Order matters: windows and the guide layer are torn down and the common package removed
    /// before the language switches, then texts, caches, modules, font and common package are
    /// rebuilt for the new language, and the scene is reloaded last.
    /// </summary>
    private void ChangeLanguage(string fileName)
    {
        SingletonData<PopupManager>.Instance.HideAllWindow();
        Global.Instance.RemoveGuideLayerNode();

        SingletonData<SettingManager>.Instance.RemoveCommonPackage();

        Common.SetCurrentLanguage(fileName);
        ConfigHandler<LocalizableDataHandler>.Instance.ReloadCurrentLocalizable();

        ConfigHandler<LocalizableDataHandler>.Instance.ReloadFairyLocalizable();
        SingletonData<CacheManager>.Instance.CleanLanguageCaches();

        ConfigHandler<ModuleManager>.Instance.ChangeLanguage();

        SingletonData<SettingManager>.Instance.SetDefaultFont(fileName);
        SingletonData<SettingManager>.Instance.AddCommonPackage();

        Global.Instance.CreateGuideLayerNode();

        SingletonData<PopupManager>.Instance.ReloadEducationScene(SingletonData<SettingManager>.Instance.currentSceneName);
    }

    private void MusicBtnEvent()
    {
        var musicIsOn = SoundManager.getMusicSwitchSetting();
        SoundManager.setMusicSwitchSetting(!musicIsOn);
        // Reads the setting before flipping it, so the view and music restart below see the new
        // value.
        SoundManager.configMusic();

        ReloadGameVoiceView();

        SoundManager.replayMusicAfterSetting("EducationBGM");
    }

    private void SoundEffectBtnEvent()
    {
        var soundIsOn = SoundManager.getSFXSwitchSetting();
        SoundManager.setSFXSwitchSetting(!soundIsOn);
        SoundManager.configSFX();

        // soundIsOn holds the old value, so a sound that was on is now being turned off and
        // FairyGUI sounds are disabled.
        if (soundIsOn)
        {
            GRoot.inst.DisableSound();
        }
        else
        {
            GRoot.inst.EnableSound();
        }

        ReloadGameVoiceView();
    }

    private void ReloadGameVoiceView()
    {
        var musicIsOn = SoundManager.getMusicSwitchSetting();
        mainNode.adapterNode.mainNode.musicBtn.selected = musicIsOn;

        var soundIsOn = SoundManager.getSFXSwitchSetting();
        mainNode.adapterNode.mainNode.soundBtn.selected = soundIsOn;
    }

    private void RestoreBtnEvent()
    {
        // Without anything to restore, the player gets a notice instead of a restore request.
        if (SingletonData<IAPManager>.Instance.NeedRestoreButton())
        {
            SingletonData<IAPManager>.Instance.RestorePurchasedProducts(OnRestoredSubscription);
        }
        else
        {
            var alertWindow = new SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("unsubscribedtips"));
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        }
    }

    private void OnRestoredSubscription(bool success)
    {
        Debug.Log("OnRestoredSubscription");
    }

    private void CancelSubscriptionBtnEvent()
    {
        //引导用户前往系统订阅管理界面
        Application.OpenURL("itms-apps://apps.apple.com/account/subscriptions");
    }

    private void GotoFeedback()
    {
        string title = string.Format(Common.LocalizedStringForKey("{0} feedback"), Common.LocalizedStringForKey("AppName"));
        // The recipient is left empty here and the subject and body carry the localized app name
        // and app version.
        string addressee = string.Empty;
        string content = string.Format(Common.LocalizedStringForKey("version:{0}"), Application.version);
        SingletonData<IAPManager>.Instance.SendMail(title, addressee, content, Common.LocalizedStringForKey("OkTitle"), Common.LocalizedStringForKey("CancelTitle"), Common.LocalizedStringForKey("OkTitle"));
    }
}
