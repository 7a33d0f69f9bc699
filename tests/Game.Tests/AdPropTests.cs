/*
 * Drives the shared game through its ad props: the output boost from the top bar, the expiry rules
 * of a single boost timer, the speedup prop with its window, and the add-gold prop that needs an
 * unlocked blade. Tests click nodes through StageDriver, step frames through GameFixture and read
 * the game's EducationData. End sets a boost's expiry to the current clock time, so each test
 * leaves the multipliers at their base for the next.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class AdPropTests {
    static EducationData Data => EducationNode.Instance.mainData;
    static TopNode Top => EducationNode.Instance.topNode;

    /// <summary>Runs frames at about the real pace until done (the props wait by the clock).</summary>
    static void WaitFor(Func<bool> done) {
        // The deadline is wall-clock time, and the failure message carries StageDriver.Dump so a
        // timeout shows what was on screen.
        DateTime end = DateTime.UtcNow.AddSeconds(30);
        while (!done()) {
            Assert.True(DateTime.UtcNow < end, "timed out\n" + StageDriver.Dump());
            GameFixture.Frames(1);
            // Sleeping about one frame's length keeps the wall clock moving roughly in step with
            // game time.
            Thread.Sleep(15);
        }
    }

    static void End(ResourceMultipleData boost) {
        boost.setExpireTime(NTPManger.Instance.time);
        // Two frames let the boost's update notice the new expiry before isExpired is checked.
        GameFixture.Frames(2);
        Assert.True(boost.isExpired);
    }

    [Fact]
    public void OutputBoostFromTheTopBarCountsDownIsSavedAndEnds() {
        float baseOutput = Data.multipleOutput;
        ResourceMultipleData boost = Data.multipleOutputData;
        // watchSeconds is zero only for this click and is set back to 0.5 right after.
        IronSource.watchSeconds = 0;
        StageDriver.Click(Top.outputPropNode);
        IronSource.watchSeconds = 0.5f;
        GameFixture.Frames(2);
        Assert.Equal(baseOutput * Data.outputConfig.ad.extra, Data.multipleOutput);
        Assert.Equal(1, Top.outputPropNode.status.selectedIndex);
        // Either reading is accepted because the countdown may already have ticked a second during
        // the two frames.
        Assert.Matches("^(01:00|00:59)$", Top.outputPropNode.timeLabel.text);
        int expire = boost.expireTime;
        // A second click while the boost runs must leave its expiry where it was.
        StageDriver.Click(Top.outputPropNode);
        Assert.Equal(expire, boost.expireTime);

        AdPropDataHandler saved = DataHandler<AdPropDataHandler>.Instance;
        // Reloading from storage shows that the expiry and multiple were saved, not only held in
        // memory.
        saved.ReloadUserData();
        Assert.Equal(expire, saved.goldMultipleExpiredTime);
        Assert.Equal(Data.outputConfig.ad.extra, saved.goldMultiple);

        End(boost);
        Assert.Equal(baseOutput, Data.multipleOutput);
        Assert.Equal(0, Top.outputPropNode.status.selectedIndex);
    }

    [Fact]
    public void BoostExtendsWhileRunningAndOneSavedPastItsEndIsOver() {
        int now = NTPManger.Instance.time;
        var boost = new ResourceMultipleData { multiple = 2 };
        int over = 0;
        boost.onExpireOver += b => over++;
        boost.addRemainTime(60);
        // Each range allows one second for the clock ticking; the second add extends from the
        // current end, 60 + 30 = 90, not from now.
        Assert.InRange(boost.expireTime - now, 60, 61);
        boost.addRemainTime(30);
        Assert.InRange(boost.expireTime - now, 90, 91);
        // update(100) passes the 90-second end, and the update(1) after it checks that
        // onExpireOver fires just once and multiple falls back to 1.
        boost.update(100);
        boost.update(1);
        Assert.Equal(1, over);
        Assert.Equal(1, boost.multiple);

        var saved = new ResourceMultipleData { multiple = 2 };
        // An expiry five seconds in the past, as from an old save, counts as expired at once, so
        // adding 30 seconds starts from now.
        saved.setExpireTime(now - 5);
        Assert.True(saved.isExpired);
        Assert.Equal(1, saved.multiple);
        saved.addRemainTime(30);
        Assert.InRange(saved.expireTime - now, 30, 31);
    }

    [Fact]
    public void SpeedupPropOpensItsWindowStartsTheBoostAndReturnsAfterIt() {
        AdPropNode1 prop = Top.speedupPropNode;
        WaitFor(() => prop.visible && Data.speedupUIData.gourmetStayDelay > 1);
        StageDriver.Click(prop);
        GameFixture.Frames(30);
        StageDriver.Click(GameFixture.Find("SpeedupWindow/SpeedupMainNode/adapterNode/mainNode/tripleBtn"));
        GameFixture.Frames(30);
        Assert.Null(StageDriver.Find("SpeedupWindow"));
        Assert.Equal(Data.speedupConfig.notAd.extra, Data.multipleSpeed);
        Assert.Equal(1, prop.status.selectedIndex);
        // A blade shears at the boosted wool time too.
        var blade = new BuoyUnit(EducationNode.Instance.unitMgr, Data.buoyDatas[0], BuoyNode.CreateInstance());
        blade.start(Vector2.zero);
        double gold = Data.getRealGold;
        // The step is one shear's time at the boosted speed plus 1%: with, say, fish speed 4,
        // multipleSpeed 2 and blade speed 1, that is 2.02, enough for exactly one shear.
        blade.update((float)(Data.fishData.speed / Data.multipleSpeed / blade.data.speed * 1.01));
        Assert.Equal(gold + Data.fishData.output * Data.multipleOutput, Data.getRealGold, 6);
        blade.stop();

        End(Data.multipleSpeedupData);
        Assert.Equal(1, Data.multipleSpeed);
        Assert.False(prop.visible);
        // The prop comes back unboosted only after wall-clock time passes, which is why WaitFor is
        // used here.
        WaitFor(() => prop.visible && prop.status.selectedIndex == 0);
    }

    [Fact]
    public void AddGoldPropWaitsForABlade() {
        var extend = new Dictionary<string, object>();
        var config = new AdPropConfig();
        config.reloadConfig(new Dictionary<string, object> {
            { "id", AdPropConfig.AddGold }, { "interval", 0 }, { "stayTime", 9 }, { "ad", extend }, { "notAd", extend } });
        var prop = new AdPropUIData();
        int shown = 0;
        prop.prepareAppearAdProp += c => shown++;
        prop.startAdProp(config, Data);
        // Three updates of 2 cover 6 seconds past the zero interval; with no blade unlocked the
        // prop is never offered.
        OfflineTests.WithBlade(false, () => { for (int i = 0; i < 3; i++) prop.updateAdProp(2); });
        Assert.Equal(0, shown);
        OfflineTests.WithBlade(true, () => { for (int i = 0; i < 3; i++) prop.updateAdProp(2); });
        Assert.Equal(1, shown);
    }

    [Fact]
    public void AddGoldPropOnTheTopBarPaysItsWindowAndEnds() {
        OfflineTests.WithBlade(true, () => {
            WaitFor(() => Top.addGoldBtn.visible);
            StageDriver.Click(Top.addGoldBtn);
            GameFixture.Frames(30);
            AdPropExtend ad = Data.addGoldConfog.ad;
            double gold = Data.getRealGold;
            StageDriver.Click(GameFixture.Find("AddGoldWindow/AddGoldMainNode/adapterNode/mainNode/tripleBtn"));
            // The gold is paid by the click itself, before any frame runs: the offline output for
            // ad.duration seconds times ad.extra.
            Assert.Equal(gold + Data.getOfflineOutputByTime((int)ad.duration) * ad.extra, Data.getRealGold, 6);
            GameFixture.Frames(30);
            Assert.Null(StageDriver.Find("AddGoldWindow"));
            Assert.False(Top.addGoldBtn.visible);
        });
    }
}
