using System;
using System.IO;
using System.Text.Json;
using FairyGUI;
using UnityEngine;
using Xunit;

/// <summary>The settings window opened from the main screen's settings button, each control clicked.</summary>
[Collection("Game")]
public class SettingTests {
    internal const string W = "SettingWindow/SettingMainNode/adapterNode/mainNode/";
    const string NameInput = W + "userNameNode/userNameLabel";

    internal static void Open() {
        StageDriver.Click(GameFixture.Find("EducationAdapterNode/adapterNode/topNode/settingBtn"));
        GameFixture.Frames(30);
    }

    static void Close() {
        StageDriver.Click(GameFixture.Find("SettingWindow/SettingMainNode/adapterNode/closeButton"));
        GameFixture.Frames(60);
        Assert.Null(StageDriver.Find("SettingWindow"));
    }

    static void Click(string path) {
        StageDriver.Click(GameFixture.Find(path));
        GameFixture.Frames(2);
    }

    /// <summary>What the game logs while the action runs.</summary>
    static string Log(Action action) {
        var log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        try {
            action();
        } finally {
            Console.SetOut(old);
        }
        return log.ToString();
    }

    static void ChooseLanguage(string fileName) {
        Open();
        Click(W + "languageBtn");
        Click("dropdown/list/" + fileName);
        GameFixture.Frames(180);
        Assert.Null(StageDriver.Find("SettingWindow"));
    }

    static string FirstCellName() {
        return ((GTextField)GameFixture.Find("EducationAdapterNode/adapterNode/cellList/1/node/nameLabel")).text;
    }

    [Fact]
    public void LanguageReloadsTheCurrentAreaInTheChosenLanguageAndIsKept() {
        var popups = SingletonData<PopupManager>.Instance;
        popups.ReloadEducationScene("event1");
        GameFixture.Frames(180);
        try {
            ChooseLanguage("zh");
            Assert.Equal("羊毛速度", FirstCellName());
            Assert.Equal("event1", SingletonData<SettingManager>.Instance.currentSceneName);
            // kept in the saved prefs that the next start reads
            string prefs = File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json"));
            Assert.Equal("zh", JsonDocument.Parse(prefs).RootElement.GetProperty("language").GetString());
            Open();
            Assert.Equal("中文", ((GComboBox)GameFixture.Find(W + "languageBtn")).title);
            Close();
        } finally {
            ChooseLanguage("en");
            popups.ReloadEducationScene("main");
            GameFixture.Frames(180);
        }
        Assert.Equal("Sheep Speed", FirstCellName());
        Assert.Equal("main", SingletonData<SettingManager>.Instance.currentSceneName);
    }

    [Fact]
    public void MusicAndSoundButtonsFlipTheSavedSwitchesAndTheAudio() {
        Open();
        var music = (GButton)GameFixture.Find(W + "musicBtn");
        var sound = (GButton)GameFixture.Find(W + "soundBtn");
        Assert.True(music.selected && sound.selected);
        Click(W + "musicBtn");
        Click(W + "soundBtn");
        Assert.False(music.selected || sound.selected);
        Assert.True(Common.BoolFromUserDefaults(SoundManager.MusicOffKey) && Common.BoolFromUserDefaults(SoundManager.SFXOffKey));
        Assert.Null(AudioController.playingMusic);
        Assert.True(AudioController.soundMuted);
        Assert.False(GRoot.inst.soundEnabled);
        Click(W + "musicBtn");
        Click(W + "soundBtn");
        Assert.True(music.selected && sound.selected);
        Assert.Equal("EducationBGM", AudioController.playingMusic);
        Assert.False(AudioController.soundMuted);
        Assert.True(GRoot.inst.soundEnabled);
        Close();
    }

    static string TypeName(string name) {
        Click(W + "userNameNode");
        StageDriver.Type(GameFixture.Find(NameInput), name);
        GameFixture.Frames(1);
        string screen = StageDriver.Dump();
        GameFixture.Frames(60);
        return screen;
    }

    static string SavedName => DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.restaurantName;

    [Fact]
    public void NameIsSavedWhenAllowedIgnoredWhenEmptyAndRestoredWhenIllegal() {
        Open();
        string old = SavedName;
        try {
            Assert.Contains("text=\"Name changed!\"", TypeName("Sunny Acres"));
            Assert.Equal("Sunny Acres", SavedName);
            Assert.DoesNotContain("NoticeInformationNode", TypeName(""));
            Assert.Equal("Sunny Acres", SavedName);
            // 20 UTF-8 bytes at most: six 3-byte characters pass, seven do not
            TypeName("阳光牧场小屋");
            Assert.Equal("阳光牧场小屋", SavedName);
            foreach (string illegal in new[] { "ABCDEFGHIJKLMNOPQRSTU", "阳光牧场小屋啊", "Crap Farm" }) {
                Assert.Contains("text=\"That name is not allowed.\"", TypeName(illegal));
                Assert.Equal("阳光牧场小屋", SavedName);
                Assert.Equal("阳光牧场小屋", ((GTextInput)GameFixture.Find(NameInput)).text);
            }
        } finally {
            DataHandler<UserBaseDataHandler>.Instance.UpdateRestaurantName(old);
        }
        Close();
    }

    [Fact]
    public void RestoreWithNothingBoughtShowsTheUnsubscribedTips() {
        Open();
        Click(W + "restireBtn");
        GameFixture.Frames(30);
        const string Alert = "SimpleAlertWindow/AlertNode/adapterNode/contentNode/";
        Assert.Equal("You have no subscription to restore.", ((GTextField)GameFixture.Find(Alert + "contentLabel")).text);
        Click(Alert + "confirmButton");
        GameFixture.Frames(30);
        Close();
    }

    [Fact]
    public void CancelSubscriptionOpensTheStorePageAndSupportAsksForAMail() {
        Open();
        string log = Log(() => {
            Click(W + "cancelSubscriptionBtn");
            Click(W + "supportBtn");
        });
        Assert.Contains("OpenURL itms-apps://apps.apple.com/account/subscriptions", log);
        Assert.Contains("SendMail to \"\" subject \"Idle Sheep feedback\" body \"version: " + Application.version + "\"", log);
        Close();
    }
}
