using System;
using System.Linq;
using EducationUI;
using FairyGUI;
using Xunit;

public class MainScreenHostTests {
    // The sheep walk on three lanes around y 533 of worldNode (UnitManager); one swipe across the
    // field at that height reaches them all, one far above reaches none.
    public const string SwipeSheep = "swipe EducationAdapterNode/adapterNode/moveNode 0 533 750 533";

    /// <summary>What each `show` printed, in order.</summary>
    public static string[] Screens(string output) {
        return output.Split("\n> ").Where(s => s.StartsWith("show", StringComparison.Ordinal)).ToArray();
    }

    [Fact]
    public void SwipeShearsReadySheepOnceAndTheGoldHoldsAcrossARestart() {
        string dir = HostRun.NewDataDir();
        string[] s = Screens(HostRun.Run(dir, "wait 6", "show",
            "swipe EducationAdapterNode/adapterNode/moveNode 0 150 750 150", "wait 1", "show",
            SwipeSheep, SwipeSheep, "wait 2", "show", "quit"));
        Assert.Contains("goldCountLabel [Text] text=\"0\"", s[0]);
        Assert.Contains("levelLabel [Text] text=\"Lv.1\"", s[0]);
        Assert.Contains("expBarNode [ProgressBar] value=0/100", s[0]);
        Assert.Contains("sheep3 [Component]", s[0]);
        Assert.Contains("nameLabel [Text] text=\"Sheep Speed\"", s[0]);
        Assert.Contains("guideNode [Component]", s[0]);
        // A swipe that misses the sheep pays nothing, but the first touch ends the first-open hint.
        Assert.Contains("goldCountLabel [Text] text=\"0\"", s[1]);
        Assert.DoesNotContain("guideNode [Component]", s[1]);
        // Three sheep of 200 each; the second swipe finds them shorn. 600 gold gives 30 exp.
        Assert.Contains("goldCountLabel [Text] text=\"600\"", s[2]);
        Assert.Contains("expBarNode [ProgressBar] value=30/100", s[2]);

        string after = HostRun.LastScreen(HostRun.Run(dir, "wait 6", "show", "quit"));
        Assert.Contains("goldCountLabel [Text] text=\"600\"", after);
        Assert.Contains("expBarNode [ProgressBar] value=30/100", after);
        Assert.DoesNotContain("guideNode [Component]", after);
    }
}

[Collection("Game")]
public class MainScreenTests {
    [Fact]
    public void BladesTogetherEarnTheOfflineRateTimesTheOutputMultiplier() {
        EducationData data = EducationNode.Instance.mainData;
        if (data.unlockBuoyDatas.Count == 0) {
            data.upgradeBuoy(data.showBuoyDatas[0]);
        }
        Assert.NotNull(EducationNode.Instance.worldNode.GetChild("buoy" + data.unlockBuoyDatas[0].id));
        double perSecond = data.getOfflineOutputByTime(1) * data.multipleOutput;
        // Each blade may be one shear ahead or behind over the time.
        double oneShearEach = data.fishData.output * data.multipleOutput * data.unlockBuoyDatas.Count;
        double before = data.getRealGold;
        GameFixture.Frames(600);
        Assert.InRange(data.getRealGold - before, perSecond * 10 - oneShearEach, perSecond * 10 + oneShearEach);
    }

    [Fact]
    public void ADisposedSheepLeavesTheStage() {
        FishNode node = FishNode.CreateInstance(EducationNode.Instance.mainData.fishUIData);
        GRoot.inst.AddChild(node);
        node.Dispose();
        Assert.True(node.isDisposed);
        Assert.Null(node.parent);
    }
}
