/*
 * Checks offline earnings on the shared game: losing focus stamps the time, and regaining it pays
 * for the time since. Away fakes an absence by moving that stamp back instead of waiting. A long
 * absence opens OfflineRewardWindow, whose buttons pay the offer at their own rates, while a short
 * one pays silently. WithBlade is also used by AdPropTests, and a host run checks that the stamp
 * survives a quit.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class OfflineTests {
    const string Window = "OfflineRewardWindow/OfflineRewardMainNode/adapterNode/";
    static EducationData Data => EducationNode.Instance.mainData;
    static OfflineDataHandler Offline => DataHandler<OfflineDataHandler>.Instance;

    /// <summary>Runs body with only the first blade unlocked (its status; no unit is made).</summary>
    public static void WithBlade(bool unlocked, Action body) {
        BuoyData[] blades = Data.buoyDatas;
        // Statuses are copied first so the finally block restores them even when the body's
        // assertions throw; otherwise later tests would find the other blades locked.
        int[] status = Array.ConvertAll(blades, b => b.status);
        foreach (BuoyData b in blades) b.status = BuoyStatus.Lock;
        blades[0].status = unlocked ? BuoyStatus.Unlock : BuoyStatus.Lock;
        try { body(); } finally { for (int i = 0; i < blades.Length; i++) blades[i].status = status[i]; }
    }

    /// <summary>Loses focus (the stamp), moves the stamp back by the time away and regains focus.</summary>
    static void Away(int seconds) {
        EngineLoop.SetFocus(false);
        // The stamp may lag the clock by up to a second.
        Assert.InRange(NTPManger.Instance.time - Data.currentEventData.lastOfflineTime, 0, 1);
        Data.currentEventData.lastOfflineTime -= seconds;
        EngineLoop.SetFocus(true);
        // Both fields read zero once focus returns, so the absence has been consumed.
        Assert.Equal(0, Data.currentEventData.lastOfflineTime);
        Assert.Equal(0, Data.currentEventData.offlineDuration);
    }

    [Theory]
    [InlineData("mainNode/doubleBtn", 30)]
    [InlineData("mainNode/tripleBtn", 100000)]
    [InlineData("closeButton", 20)]
    public void FocusRegainedOffersTheTimeAwayCappedAndEachWayPaysItsRateOnce(string button, int away) {
        OfflineConfig config = Offline.offlineConfig;
        // Double pays adsRate, triple pays gemRate, and closing the window pays the plain offer.
        float rate = button.EndsWith("doubleBtn") ? config.adsRate : button.EndsWith("tripleBtn") ? config.gemRate : 1;
        IronSource.watchSeconds = 0;
        WithBlade(true, () => {
            Away(away);
            double perSecond = Data.getOfflineOutputByTime(1);
            int paidTime = Math.Min(away, config.maxTime);
            // The range allows one extra second of clock drift; for example, 30 seconds away at 10
            // per second gives 300 to 310. Math.Min applies maxTime, which the 100000-second case
            // exercises.
            Assert.InRange(Offline.originOfflineAddGold, perSecond * paidTime - 1e-6, perSecond * (paidTime + 1) + 1e-6);
            double offered = Offline.offlineAddGold;
            Assert.Equal(Offline.originOfflineAddGold * Data.offlineRate, offered, 6);

            GameFixture.Frames(40);
            if (button.StartsWith("mainNode")) {
                Assert.EndsWith(" " + (offered * rate).toMPString(), ((GButton)GameFixture.Find(Window + button)).title);
            }
            double gold = Data.getRealGold;
            StageDriver.Click(GameFixture.Find(Window + button));
            // One click pays the offer once and clears it to zero.
            Assert.Equal(gold + offered * rate, Data.getRealGold, 6);
            Assert.Equal(0, Offline.offlineAddGold);
            GameFixture.Frames(60);
            Assert.Null(StageDriver.Find("OfflineRewardWindow"));
        });
        IronSource.watchSeconds = 0.5f;
    }

    [Fact]
    public void AShortAbsencePaysSilentlyAndAnUnstampedOneNothing() {
        WithBlade(true, () => {
            double gold = Data.getRealGold;
            double perSecond = Data.getOfflineOutputByTime(1);
            Away(2);
            // A two-second absence is paid straight into gold, again with one second of slack, and
            // leaves no offer.
            Assert.InRange(Data.getRealGold - gold, perSecond * 2 - 1e-6, perSecond * 3 + 1e-6);
            Assert.Equal(0, Offline.offlineAddGold);

            gold = Data.getRealGold;
            // A zero stamp means no focus loss was recorded, so regaining focus pays nothing and
            // no window opens.
            Data.currentEventData.lastOfflineTime = 0;
            EngineLoop.SetFocus(true);
            Assert.Equal(gold, Data.getRealGold);
            GameFixture.Frames(40);
            Assert.Null(StageDriver.Find("OfflineRewardWindow"));
        });
    }

    [Fact]
    public void QuitStampsTheTimeAndTheNextStartCountsIt() {
        string dir = HostRun.NewDataDir();
        string first = HostRun.Run(dir, "wait 6", "quit");
        Assert.Matches(@"> quit[\s\S]*updateLastOfflineTime:event\.main, offlineDuration\.0, lastOfflineTime\.[1-9]", first);
        // After three seconds away the next start must count at least 3; the upper bound of 60
        // leaves room for host startup.
        Thread.Sleep(3000);
        string second = HostRun.Run(dir, "wait 6", "quit");
        Match counted = Regex.Match(second, @"updateOfflineDuration:event\.main, offlineDuration\.(\d+)");
        Assert.True(counted.Success, second);
        Assert.InRange(int.Parse(counted.Groups[1].Value), 3, 60);
    }
}
