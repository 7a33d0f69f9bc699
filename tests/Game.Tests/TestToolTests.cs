/*
 * Exercises the test tool window's actions, picked by list index, both in the shared game scene
 * and in a separate host process. HandWhileSwiping swipes across the move node and reports whether
 * the hand icon was visible during the swipe. The ad prop test drives AdPropUIData with manual
 * update ticks plus a real sleep, because the test action schedules the prop in wall-clock time.
 * TestToolHostTests sets the tool and server variables for its run and restores their earlier
 * values afterwards.
 */
using System;
using System.Linq;
using System.Threading;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class TestToolTests {
    const string Tool = "TestWindow/TestNode/adapterNode/";
    static EducationNode Edu => EducationNode.Instance;

    /// <summary>
    /// Three frames by default; closing the window needs 30.
    /// </summary>
    static void Click(string path, int frames = 3) {
        StageDriver.Click(GameFixture.Find(path));
        GameFixture.Frames(frames);
    }

    static bool HandWhileSwiping() {
        bool shown = false;
        // The probe overwrites shown on each move event, so the result is the visibility seen at
        // the last move. It is removed afterwards so no listener is left on the gesture.
        EventCallback1 probe = c => shown = Edu.shouIconNode.visible;
        Edu.swipeGesture.onMove.Add(probe);
        // A horizontal swipe across the move node from x 0 to 750 at y 150.
        StageDriver.Swipe(GameFixture.Find("EducationAdapterNode/adapterNode/moveNode"), 0, 150, 750, 150);
        Edu.swipeGesture.onMove.Remove(probe);
        // Whether or not the hand is switched on, it must be hidden once the swipe ends.
        Assert.False(Edu.shouIconNode.visible);
        return shown;
    }

    [Fact]
    public void ActionsAddGemsToggleTheTestButtonTheFpsOverlayAndTheHand() {
        SingletonData<PopupManager>.Instance.ShowWindow(new TestWindow());
        GameFixture.Frames(20);
        double gems = Edu.mainData.getTotalGem;
        // Item 1 adds 100000000 gems.
        Click(Tool + "list/1");
        Assert.Equal(gems + 100000000, Edu.mainData.getTotalGem);
        // Item 2 hides the test button by setting its alpha to 0, and a second click sets it back
        // to 1.
        Click(Tool + "list/2");
        Assert.Equal(0f, Edu.testButton.alpha);
        Click(Tool + "list/2");
        Assert.Equal(1f, Edu.testButton.alpha);

        // Item 12 adds an FPSDisplay component to the Global object; its label ends in " fps)". A
        // second click removes it and clears the labels.
        Click(Tool + "list/12");
        Assert.NotNull(Global.Instance.GetComponent<FPSDisplay>());
        Assert.Contains(GUI.lastLabels, label => label.EndsWith(" fps)", StringComparison.Ordinal));
        Click(Tool + "list/12");
        Assert.Null(Global.Instance.GetComponent<FPSDisplay>());
        Assert.Empty(GUI.lastLabels);

        // Item 10 switches the hand on. The window is closed before swiping so the swipe reaches
        // the move node, and a second toggle switches the hand off.
        Click(Tool + "list/10");
        Click(Tool + "closeButton", 30);
        Assert.True(HandWhileSwiping());
        SingletonData<PopupManager>.Instance.ShowWindow(new TestWindow());
        GameFixture.Frames(20);
        Click(Tool + "list/10");
        Click(Tool + "closeButton", 30);
        Assert.False(HandWhileSwiping());
    }

    [Fact]
    public void AdPropTestBringsAWaitingPropFourSecondsAfterTheClick() {
        var prop = new AdPropUIData();
        int appeared = 0;
        prop.prepareAppearAdProp += config => appeared++;
        // With an interval of 600, three ticks of 1.1 fall far short, so nothing can appear from
        // the interval alone.
        prop.startAdProp(new AdPropConfig { id = AdPropConfig.SpeedupId, interval = 600, stayTime = 10 }, Edu.mainData);
        prop.updateAdProp(1.1f);
        prop.updateAdProp(1.1f);
        prop.testAdProp();
        prop.updateAdProp(1.1f);
        // Right after testAdProp plus one tick, the prop has not appeared yet.
        Assert.Equal(0, appeared);
        // Sleeping just over four seconds of real time lets the next tick bring the prop exactly
        // once.
        Thread.Sleep(4100);
        prop.updateAdProp(1.1f);
        Assert.Equal(1, appeared);
    }
}

public class TestToolHostTests {
    const string Button = "click EducationAdapterNode/adapterNode/testButton", Item = "click TestWindow/TestNode/adapterNode/list/";

    /// <summary>
    /// Saves both variables first. The restored values may be null, which removes them again.
    /// </summary>
    static string Run(string dir, params string[] commands) {
        string tool = Environment.GetEnvironmentVariable("GAME_TEST_TOOL"), url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        Environment.SetEnvironmentVariable("GAME_TEST_TOOL", "1");
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:18010");
        try {
            return HostRun.Run(dir, commands);
        } finally {
            Environment.SetEnvironmentVariable("GAME_TEST_TOOL", tool);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        }
    }

    [Fact]
    public void EachActionWorksFromTheTestButton() {
        string dir = HostRun.NewDataDir();
        // Items 0, 9, 4, 6 and 8 run before the first screen. Items 7, 5 and 14 each run before a
        // later screen, and item 3 runs after reopening the tool.
        string output = Run(dir, "wait 6", Button, "wait 1",
            Item + 0, Item + 9, Item + 4, Item + 6, Item + 8, "wait 2", "show",
            Item + 7, "wait 1", "show", "click OfflineRewardWindow/OfflineRewardMainNode/adapterNode/mainNode/tripleBtn", "wait 1",
            Item + 5, "wait 1", "click RateWindow/RateMainNode/adapterNode/mainNode/star5",
            "click RateWindow/RateMainNode/adapterNode/mainNode/rateBtn", "wait 1", "show",
            Item + 14, "wait 3", "show", Button, "wait 1", Item + 3, "wait 4", "show", "quit");
        string[] s = MainScreenHostTests.Screens(output);
        Assert.Contains("goldCountLabel [Text] text=\"999ab\"", s[0]);
        Assert.Contains("nameLabel [Text] text=\"Wool Factory\"", s[0]);
        Assert.Contains("HTTPRequest.Response Pay/googleIapValidating code 0", output);
        Assert.Contains("ads: rewarded video watched", output);
        // Exactly 100 lines start with "i " and contain " value ".
        Assert.Equal(100, output.Split('\n').Count(line => line.StartsWith("i ", StringComparison.Ordinal) && line.Contains(" value ")));
        Assert.Contains("tripleBtn [Button] title=\"Get 100K\"", s[1]);
        Assert.Contains("OpenURL itms-apps://", output);
        // Removing "TestWindow [" leaves any other window's name, so the screen after rating must
        // show no other window.
        Assert.DoesNotContain("Window [", s[2].Replace("TestWindow [", ""));
        Assert.Contains("adapterNode [Component] ctrl:eventStatus=event1", s[3]);
        Assert.Contains("goldCountLabel [Text] text=\"0\"", s[3]);
        // Reload game: the loading screen again, a fresh player in the main area.
        Assert.Equal(2, output.Split("Profile LoadingController InitLoading").Length - 1);
        Assert.Contains("adapterNode [Component] ctrl:eventStatus=main", s[4]);
        Assert.Contains("goldCountLabel [Text] text=\"0\"", s[4]);
        // Only the first area is open again in the saved events.
        using (var db = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + System.IO.Path.Combine(dir, "game.db"))) {
            db.Open();
            var command = db.CreateCommand();
            command.CommandText = "SELECT value FROM user_data WHERE name = 'event' AND key = 'list'";
            Assert.Single(System.Text.RegularExpressions.Regex.Matches((string)command.ExecuteScalar(), "\"status\":2"));
        }
        Assert.DoesNotContain("Error", output);
    }
}
