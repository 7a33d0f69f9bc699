/*
 * Clicks each control of the settings window in the shared game scene and checks the saved prefs,
 * the audio state and the URLs the game opens. Open and Close are also used by the purchase tests,
 * and Close asserts that the window is gone. The language test switches event1 to "zh". Its
 * finally block switches back to "en" and reloads the main area, so the shared scene is restored
 * even when an assertion fails.
 */
using System;
using System.IO;
using System.Text.Json;
using FairyGUI;
using UnityEngine;
using Xunit;

/// <summary>The settings window opened from the main screen's settings button, each control clicked.</summary>
[Collection("Game")]
public class SettingTests {
    /// <summary>
    /// Path prefix of the settings window's main node, shared with PurchaseTests.
    /// </summary>
    internal const string W = "SettingWindow/SettingMainNode/adapterNode/mainNode/";

    internal static void Open() {
        StageDriver.Click(GameFixture.Find("EducationAdapterNode/adapterNode/topNode/settingBtn"));
        GameFixture.Frames(30);
    }

    internal static void Close() {
        StageDriver.Click(GameFixture.Find("SettingWindow/SettingMainNode/adapterNode/closeButton"));
        GameFixture.Frames(60);
        Assert.Null(StageDriver.Find("SettingWindow"));
    }

    /// <summary>
    /// Two frames after each click let the handler update the UI before the next step.
    /// </summary>
    static void Click(string path) { StageDriver.Click(GameFixture.Find(path)); GameFixture.Frames(2); }

    static void ChooseLanguage(string fileName) {
        Open();
        Click(W + "languageBtn");
        // The language item is found by its file name under the dropdown list that languageBtn
        // opens.
        Click("dropdown/list/" + fileName);
        // 180 frames allow the scene to reload in the new language.
        GameFixture.Frames(180);
    }

    /// <summary>
    /// Reads the name of cell 1, the sheep speed cell, whose text shows which language is loaded.
    /// </summary>
    static string FirstCellName() => ((GTextField)GameFixture.Find("EducationAdapterNode/adapterNode/cellList/1/node/nameLabel")).text;

    [Fact]
    public void LanguageReloadsTheCurrentAreaInTheChosenLanguageAndIsKept() {
        var popups = SingletonData<PopupManager>.Instance;
        popups.ReloadEducationScene("event1"); // another area
        GameFixture.Frames(180);
        try {
            ChooseLanguage("zh");
            Assert.Equal("羊毛速度", FirstCellName());
            Assert.Equal("event1", SingletonData<SettingManager>.Instance.currentSceneName);
            // kept in the saved prefs that the next start reads
            string prefs = File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json"));
            Assert.Equal("zh", JsonDocument.Parse(prefs).RootElement.GetProperty(Common.LanguageKey).GetString());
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
        (bool, bool, bool, bool, string, bool, bool) State() => (music.selected, sound.selected, Common.BoolFromUserDefaults(SoundManager.MusicOffKey),
            Common.BoolFromUserDefaults(SoundManager.SFXOffKey), AudioController.playingMusic, AudioController.soundMuted, GRoot.inst.soundEnabled);
        Assert.Equal((true, true, false, false, "EducationBGM", false, true), State());
        Click(W + "musicBtn");
        Click(W + "soundBtn");
        // After one click on each button, every value is flipped and no music is playing.
        Assert.Equal((false, false, true, true, null, true, false), State());
        Click(W + "musicBtn");
        Click(W + "soundBtn");
        Assert.Equal((true, true, false, false, "EducationBGM", false, true), State());
        Close();
    }

    [Fact]
    public void RestoreWithNothingBoughtShowsTheUnsubscribedTips() {
        Open();
        // "restireBtn" is the node's name as it stands. With nothing bought, the restore shows the
        // unsubscribed tips.
        Click(W + "restireBtn");
        GameFixture.Frames(30);
        Assert.Equal("You have no subscription to restore.", PurchaseTests.CloseAlert());
        Close();
    }

    [Fact]
    public void CancelSubscriptionOpensTheStorePageAndSupportAsksForAMail() {
        Open();
        // Console.Out is redirected to capture the "OpenURL" lines the two buttons log. The old
        // writer is restored in finally so later output is not swallowed.
        var log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        try {
            Click(W + "cancelSubscriptionBtn");
            Click(W + "supportBtn");
        } finally {
            Console.SetOut(old);
        }
        Assert.Contains("OpenURL itms-apps://apps.apple.com/account/subscriptions", log.ToString());
        // The mail link carries the app version escaped with Uri.EscapeDataString, matching how
        // the game builds the body.
        Assert.Contains("OpenURL mailto:?subject=Idle%20Sheep%20feedback&body=version%3A%20" + Uri.EscapeDataString(Application.version), log.ToString());
        Close();
    }
}
