/*
 * Checks the player level and the upgrade cells. UpgradeHostTests runs the game as a separate
 * process: it shows that the level-up button stays hidden until the exp bar is full, checks what
 * each reward button pays, and shows that the level and gold hold across a restart. UpgradeTests
 * uses the shared scene to buy sheep and blade upgrades through the menu cells. It builds
 * standalone cells to check max and lock states, and calls the user data and unlock handler
 * directly to check exp after a reload and the unlock notifications.
 */
using System.Collections.Generic;
using EducationUI;
using FairyGUI;
using GameLib.NotificationCenter;
using Xunit;

public class UpgradeHostTests {
    const string Top = "EducationAdapterNode/adapterNode/topNode/";
    const string Window = "LevelUpWindow/LevelUpRewardMainNode/adapterNode/mainNode/";

    [Fact]
    public void LevelUpWindowPaysByEitherButtonAndTheLevelHoldsAcrossARestart() {
        string dir = HostRun.NewDataDir();
        string sheep = MainScreenHostTests.SwipeSheep;
        // The first click on levelUpBtn comes before any swipe, so it is expected to be ignored.
        // The swipes then fill the bar for the second click.
        string output = HostRun.Run(dir, "wait 6", "click " + Top + "levelUpBtn", "wait 1", sheep, "wait 5", sheep, "wait 5", sheep, "wait 5", sheep, "wait 1", "show",
            "click " + Top + "levelUpBtn", "wait 1", "show", "click " + Window + "doubleBtn", "wait 3", "show",
            sheep, "wait 5", sheep, "wait 1", "show", "click " + Top + "levelUpBtn", "wait 1", "click " + Window + "tripleBtn",
            "wait 2", "show", "quit");
        // Five "show" commands give s[0] to s[4]: the full bar, the open window, after the double
        // button, after two more swipes, and after the triple button.
        string[] s = MainScreenHostTests.Screens(output);
        // The button shows only once the bar is full.
        Assert.Contains("click on " + Top + "levelUpBtn ignored: " + Top + "levelUpBtn is hidden", output);
        // 4 × 600 gold gave 120 exp of the 100 needed.
        Assert.Contains("levelUpBtn [Button]", s[0]);
        Assert.Contains("topNode [Component] ctrl:levelUpStatus=1", s[0]);
        Assert.Contains("expBarNode [ProgressBar] value=100/100", s[0]);
        Assert.Contains("node [Component] ctrl:status=lock", s[0]);
        // The double button offers 2.50K, five times the 500 base shown on the triple button.
        Assert.Contains("doubleBtn [Button] title=\"Get X5 2.50K\"", s[1]);
        Assert.Contains("tripleBtn [Button] title=\"Get 500\"", s[1]);
        // The rewarded video pays 500 × 5; the change-scene cell follows the level.
        Assert.Contains("ads: show rewarded video", output);
        Assert.DoesNotContain("LevelUpWindow", s[2]);
        Assert.Contains("levelLabel [Text] text=\"Lv.2\"", s[2]);
        Assert.Contains("goldCountLabel [Text] text=\"4.90K\"", s[2]);
        Assert.Contains("topNode [Component] ctrl:levelUpStatus=0", s[2]);
        Assert.DoesNotContain("levelUpBtn", s[2]);
        Assert.Contains("node [Component] ctrl:status=unlocking", s[2]);
        Assert.Contains("UnlockSystem speedup at level 2", output);
        // 2500 gold gave 77.5 exp at level 2, two swipes 37.2 more; the plain button pays 500 × 1.6.
        Assert.Contains("topNode [Component] ctrl:levelUpStatus=1", s[3]);
        Assert.Contains("levelLabel [Text] text=\"Lv.3\"", s[4]);
        Assert.Contains("goldCountLabel [Text] text=\"6.90K\"", s[4]);
        Assert.Contains("UnlockSystem addGold at level 3", output);

        // A third run on the same directory keeps level 3 and 6.90K. It logs no UnlockSystem
        // lines, so unlocked systems are not posted again on load.
        string again = HostRun.Run(dir, "wait 6", "show", "quit");
        Assert.Contains("levelLabel [Text] text=\"Lv.3\"", HostRun.LastScreen(again));
        Assert.Contains("goldCountLabel [Text] text=\"6.90K\"", HostRun.LastScreen(again));
        Assert.DoesNotContain("UnlockSystem ", again);
    }
}

[Collection("Game")]
public class UpgradeTests {
    static EducationData Data => EducationNode.Instance.mainData;

    /// <summary>
    /// Index 1 is the sheep speed cell, 2 the sheep output cell, and blade cells start at 3.
    /// </summary>
    static MenuCellNode Cell(int index) {
        return (MenuCellNode)GameFixture.Find("EducationAdapterNode/adapterNode/cellList/" + index);
    }

    [Fact]
    public void SheepCellsTakeTheCostAndRaiseTheLevelUntilTheGoldIsNotEnough() {
        // Enough gold is added to afford both cell purchases that follow.
        Data.addGold(100000);
        int speedLevel = Data.fishData.speedLevel;
        double cost = Data.fishData.speedCost, gold = Data.getRealGold;
        StageDriver.Click(Cell(1));
        Assert.Equal(speedLevel + 1, Data.fishData.speedLevel);
        // Exp is set to the config's exp for the new level, not accumulated.
        Assert.Equal(Data.fishConfig.getExp(speedLevel + 1), Data.fishData.exp);
        // Gold is compared to six decimal places because both values are doubles.
        Assert.Equal(gold - cost, Data.getRealGold, 6);
        Assert.Equal("Lv:" + (speedLevel + 1), Cell(1).node.levelLabel.text);
        Assert.Equal(Data.fishData.speedCost.toMPString(), Cell(1).node.priceLabel.text);

        int outputLevel = Data.fishData.outputLevel;
        StageDriver.Click(Cell(2));
        Assert.Equal(outputLevel + 1, Data.fishData.outputLevel);
        // The description shows output times multipleOutput, formatted the same way as the label.
        Assert.Contains((Data.fishData.output * Data.multipleOutput).toMPString(), Cell(2).node.descLabel.text);

        // A cost equal to the shown gold is not enough: the cell cannot be touched.
        Data.costGold(Data.getRealGold);
        Data.addGold(Data.fishData.speedCost);
        Assert.Equal("notenough", Cell(1).node.status.selectedPage);
        StageDriver.Click(Cell(1));
        Assert.Equal(speedLevel + 1, Data.fishData.speedLevel);
        // The click is ignored, so the level and the gold are both unchanged.
        Assert.Equal(Data.fishData.speedCost, Data.getRealGold, 6);
    }

    [Fact]
    public void CellsAtTheMaxShowMaxAndALockBladeShowsLockAndCannotBeTouched() {
        var fish = new FishData();
        // Speed level 20 and output level 50 are the levels these cells show as MAX.
        fish.reloadData(new Dictionary<string, object> { { "speedLevel", 20 }, { "outputLevel", 50 } }, Data.fishConfig);
        var lockBlade = new BuoyData();
        // A blade freshly built from the config of list entry 1 is still locked.
        lockBlade.reloadDataByConfig(DataHandler<BuoyDataHandler>.Instance.buoyDataList[1].config);
        // The cells are built without being added to the stage, so they are disposed at the end.
        MenuCellNode speed = MenuCellNode.CreateInstance(), output = MenuCellNode.CreateInstance(), blade = MenuCellNode.CreateInstance();
        speed.reloadFishSpeedData(fish, Data);
        output.reloadFishOutputData(fish, Data);
        blade.reloadBuoyData(lockBlade, Data);
        Assert.Equal("maxLevel", speed.node.status.selectedPage);
        Assert.Equal("MAX", speed.node.levelLabel.text);
        Assert.False(speed.touchable);
        Assert.Equal("MAX", output.node.levelLabel.text);
        Assert.False(output.touchable);
        Assert.Equal("lock", blade.node.status.selectedPage);
        Assert.False(blade.touchable);
        speed.Dispose();
        output.Dispose();
        blade.Dispose();
    }

    [Fact]
    public void BladeCellUnlocksTheNextBladeThenRaisesItsLevel() {
        List<BuoyData> shown = Data.showBuoyDatas;
        // Exactly one shown blade should be unlocking. Its cell index is 3 plus its position in
        // the shown list.
        BuoyData blade = shown.Find(b => b.status == BuoyStatus.Unlocking);
        Assert.NotNull(blade);
        int index = 3 + shown.IndexOf(blade), items = EducationNode.Instance.cellList.numItems;
        // One more than the cost is added because gold equal to the cost is not enough.
        Data.addGold(blade.cost + 1);
        StageDriver.Click(Cell(index));
        GameFixture.Frames(1);
        Assert.Equal(BuoyStatus.Unlock, blade.status);
        List<BuoyData> all = DataHandler<BuoyDataHandler>.Instance.buoyDataList;
        // Unlocking a blade turns the next one in the full list to Unlocking. It also adds one
        // cell and places a "buoy" child in the world node.
        Assert.Equal(BuoyStatus.Unlocking, all[all.IndexOf(blade) + 1].status);
        Assert.Equal(items + 1, EducationNode.Instance.cellList.numItems);
        Assert.NotNull(EducationNode.Instance.worldNode.GetChild("buoy" + blade.id));

        Data.addGold(blade.cost + 1);
        StageDriver.Click(Cell(index));
        // The second purchase raises the level to 2, and the speed is read from the config for
        // that level.
        Assert.Equal(2, blade.level);
        Assert.Equal(blade.config.getSpeed(2), blade.speed);
        // The first blade's next level costs 100 × 1.4².
        Assert.Equal("196", Cell(index).node.priceLabel.text);
    }

    [Fact]
    public void ALevelUpKeepsTheExpAtZeroWhenLaterDataHasNoExp() {
        var user = new GameUserData();
        // The user starts at level 1 with 120 exp, levels up, then reloads with data that holds a
        // level but no exp.
        user.ReloadData(new Dictionary<string, object> { { "level", 1 }, { "exp", 120.0 } });
        user.addLevel();
        user.ReloadData(new Dictionary<string, object> { { "level", 2 } });
        // The exp stays at 0 instead of reverting to 120.
        Assert.Equal(0, user.exp);
    }

    [Fact]
    public void LevelsUnlockEachSystemOnceAndPostIt() {
        var posted = new List<string>();
        var owner = new object();
        // Each posted message must carry unlocked data, and its source names the system.
        NotificationCenter.Default.Register(UnlockSystemDataHandler.UnlockSystemNotification, owner, msg => {
            Assert.True(((UnlockSystemData)msg.UserInfo).IsUnlocked);
            posted.Add((string)msg.Source);
        });
        UnlockSystemDataHandler handler = DataHandler<UnlockSystemDataHandler>.Instance;
        // Level 1 unlocks nothing.
        handler.checkUnlockSystemByLevel(1);
        Assert.Empty(posted);
        // Level 5 posts only names from speedup, addGold and event. Checking level 5 again posts
        // nothing more.
        handler.checkUnlockSystemByLevel(5);
        int first = posted.Count;
        Assert.All(posted, name => Assert.Contains(name, new[] { "speedup", "addGold", "event" }));
        handler.checkUnlockSystemByLevel(5);
        Assert.Equal(first, posted.Count);
        // The listener is removed by owner so it does not outlive the test.
        NotificationCenter.Default.RemoveRegister(UnlockSystemDataHandler.UnlockSystemNotification, owner, null);
    }
}
