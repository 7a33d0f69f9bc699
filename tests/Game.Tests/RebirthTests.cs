/*
 * Checks moving between game areas: the rebirth window switches to the next event area, saves its
 * scene name, and gives it its own gold key and sheep data, while the old area keeps its own. The
 * tests in the "Game" collection share one live scene, and those that leave the main area end by
 * calling MoveTo(EduScene.Main) so later tests start there. RebirthHostTests instead runs the game
 * as a separate process on a fresh data directory with scripted commands. It reads the printed
 * screens, then starts again on the same directory to check that the area is kept.
 */
using System.Collections.Generic;
using EducationUI;
using FairyGUI;
using Xunit;

[Collection("Game")]
public class RebirthTests {
    const string Main = "EducationAdapterNode/adapterNode/";
    static EducationData Data => EducationNode.Instance.mainData;

    /// <summary>
    /// Returns the selected page of a named controller on a component under the main adapter node.
    /// An empty path means the adapter node itself.
    /// </summary>
    static string Page(string path, string controller) {
        return ((GComponent)GameFixture.Find(Main + path)).GetController(controller).selectedPage;
    }

    /// <summary>Reloads the game scene for the area, as the test tool does.</summary>
    internal static void MoveTo(string scene) {
        // Reloads through the popup manager and waits 120 frames for the scene load and transition
        // to finish.
        SingletonData<PopupManager>.Instance.ReloadEducationScene(scene);
        GameFixture.Frames(120);
    }

    [Fact]
    public void RebirthWindowMovesToTheNextAreaWithItsOwnGoldAndDataAndTheOldAreaKeepsItsOwn() {
        // Both areas are captured before the click because currentEventData changes once the move
        // happens.
        EventData main = Data.currentEventData, next = Data.getNextEventData();
        int mainSpeed = Data.fishData.speedLevel;
        SingletonData<PopupManager>.Instance.ShowWindow(new RebirthWindow(next));
        GameFixture.Frames(30);
        const string node = "RebirthWindow/RebirthMainNode/adapterNode/mainNode/";
        Assert.Equal("Green Hills", ((GTextField)GameFixture.Find(node + "titleLabel")).text);
        // The triple button starts the move. 120 frames let the transition window open and close
        // again.
        StageDriver.Click(GameFixture.Find(node + "tripleBtn"));
        GameFixture.Frames(120);

        Assert.Null(StageDriver.Find("TransitionWindow"));
        Assert.Equal("event1", Common.StringFromUserDefaults(SettingManager.CurrentSceneNameKey));
        Assert.Same(next, Data.currentEventData);
        Assert.Same(next, Data.getEventUIData(next.id).eventData);
        Assert.Equal(2, next.status);
        // A positive lastOfflineTime on the old area shows that leaving it stamped the time, so
        // offline rewards can be counted on return.
        Assert.True(main.lastOfflineTime > 0);
        Assert.Equal("event1", Page("", "eventStatus"));
        Assert.Equal("event1", Page("worldNode/sheep1", "status"));
        // Only the new area's sheep animation package is loaded; the main area's package has been
        // released.
        Assert.NotNull(UIPackage.GetByName("Sheepevent1AniUI"));
        Assert.Null(UIPackage.GetByName("SheepmainAniUI"));
        // Its own gold resource and its own sheep data (event1_fish), fresh.
        Assert.Equal(3, Data.currentGoldKey);
        Assert.Equal(ObjectConvert.toMPString(Data.getRealGold), ((GTextField)GameFixture.Find(Main + "topNode/goldCountLabel")).text);
        Assert.Equal(1, Data.fishData.speedLevel);
        // Upgrading here and then finding the old speed level in the main area shows that each
        // area has separate sheep data.
        Data.upgradeFishSpeed();

        MoveTo(EduScene.Main);
        Assert.Same(main, Data.currentEventData);
        Assert.Equal(1, Data.currentGoldKey);
        Assert.Equal(mainSpeed, Data.fishData.speedLevel);
        Assert.Equal("main", Page("", "eventStatus"));
        // Returning to the main area may show the offline reward window. It is claimed when
        // present so it does not block later tests.
        GObject offline = StageDriver.Find("OfflineRewardWindow/OfflineRewardMainNode/adapterNode/mainNode/tripleBtn");
        if (offline != null) {
            StageDriver.Click(offline);
            GameFixture.Frames(60);
        }
    }

    [Fact]
    public void ASavedAreaTakesTheConfigOfItsOwnId() {
        // The saved id 2 sits at list position 1. Reading back "event2" shows the config is
        // matched by id, not by position.
        var root = new EventConfigRoot();
        root.Events.Add(new EventConfig { Id = 0, Key = "main" });
        root.Events.Add(new EventConfig { Id = 2, Key = "event2" });
        var saved = new EventData();
        saved.reloadData(new Dictionary<string, object> { { "id", 2 } }, root);
        Assert.Equal("event2", saved.config.Key);
    }

    [Fact]
    public void TheCellWaitsForTheLevelAndAfterTheLastAreaOpensComingSoon() {
        MenuCellNode cell = (MenuCellNode)GameFixture.Find(Main + "cellList/0");
        // This precondition keeps the area cell locked: the user is below level 2, which is the
        // level the lock label names.
        Assert.True(Data.userData.userLevel < 2);
        Assert.False(cell.touchable);
        Assert.Equal("lock", cell.node.status.selectedPage);
        Assert.Equal("Lv:2", cell.node.lockLabel.text);
        StageDriver.Click(cell);
        GameFixture.Frames(10);
        Assert.Null(StageDriver.Find("RebirthWindow"));

        // From event4 the area cell shows "????", and clicking it opens the coming-soon window
        // instead of the rebirth window.
        MoveTo("event4");
        cell = (MenuCellNode)GameFixture.Find(Main + "cellList/0");
        Assert.Equal("????", cell.node.nameLabel.text);
        StageDriver.Click(cell);
        GameFixture.Frames(30);
        StageDriver.Click(GameFixture.Find("ComingSoonWindow/ComingSoonMainNode/adapterNode/mainNode/doubleBtn"));
        GameFixture.Frames(30);
        Assert.Null(StageDriver.Find("ComingSoonWindow"));
        // Returns to the main area so the shared scene is as later tests expect it.
        MoveTo(EduScene.Main);
    }
}

public class RebirthHostTests {
    [Fact]
    public void APlayerAtTheLevelMovesOnAndTheAreaHoldsAcrossARestart() {
        // Four sheep swipes with waits fill the exp bar. The level-up reward, the area cell and
        // the rebirth button are then clicked in order.
        string dir = HostRun.NewDataDir(), sheep = MainScreenHostTests.SwipeSheep;
        const string top = "click EducationAdapterNode/adapterNode/topNode/levelUpBtn";
        string output = HostRun.Run(dir, "wait 6", sheep, "wait 5", sheep, "wait 5", sheep, "wait 5", sheep, "wait 1",
            top, "wait 1", "click LevelUpWindow/LevelUpRewardMainNode/adapterNode/mainNode/tripleBtn", "wait 2",
            "click EducationAdapterNode/adapterNode/cellList/0", "wait 1", "show",
            "click RebirthWindow/RebirthMainNode/adapterNode/mainNode/tripleBtn", "wait 3", "show", "quit");
        // Screens splits the output at each "show". s[0] is taken with the rebirth window open and
        // s[1] after the move.
        string[] s = MainScreenHostTests.Screens(output);
        Assert.Contains("titleLabel [Text] text=\"Green Hills\"", s[0]);
        Assert.DoesNotContain("Window [", s[1]);
        Assert.Contains("adapterNode [Component] ctrl:eventStatus=event1", s[1]);
        Assert.Contains("goldCountLabel [Text] text=\"0\"", s[1]);
        Assert.Contains("nameLabel [Text] text=\"Snowy Valley\"", s[1]);

        // A second run on the same data directory must start in event1 at level 2 with no extra
        // commands.
        string again = HostRun.LastScreen(HostRun.Run(dir, "wait 6", "show", "quit"));
        Assert.Contains("adapterNode [Component] ctrl:eventStatus=event1", again);
        Assert.Contains("levelLabel [Text] text=\"Lv.2\"", again);
    }
}
