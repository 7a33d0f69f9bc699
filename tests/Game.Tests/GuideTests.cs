using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FairyGUI;
using GameLib.NotificationCenter;
using Xunit;

/// <summary>The guides of the config run one after another from a fresh start, each step on its own event.</summary>
public class GuideTests {
    const string Layer = "click GuideNodeLayer/touchGuideNode";
    const string Setting = "click EducationAdapterNode/adapterNode/topNode/settingBtn";
    const string Close = "click SettingWindow/SettingMainNode/adapterNode/closeButton";

    /// <summary>The NPC dialog text of each `show` in the output, null where no guide layer shows.</summary>
    static string[] Dialogs(string output) {
        return output.Split("> show").Skip(1).Select(screen => {
            screen = screen.Split("\n> ")[0];
            Match text = Regex.Match(screen, "npcLabel \\[RichText\\] text=\"([^\"]*)\"");
            return screen.Contains("GuideNodeLayer [") ? (text.Success ? text.Groups[1].Value : "") : null;
        }).ToArray();
    }

    [Fact]
    public void FreshPlayerGetsEachGuideInTurnAndNoneReplaysAfterRestart() {
        string dir = HostRun.NewDataDir();
        string output = HostRun.Run(dir,
            "wait 8", "show",              // guide 2: a delay, then its dialog (tap the layer)
            Layer, "wait 2", "show",       // its last step
            Layer, "wait 2", "show",       // guide 3: completes once the settings window is up
            Setting, "wait 2", "show",     // then when it is hidden
            Close, "wait 2", "show",       // guide 5: any touch ends it, two runs complete it
            Layer, "wait 2", "show",
            Layer, "wait 2", "show", "quit");
        Assert.Equal(new[] {
            "Welcome to My Farm! Tap to go on.",
            "Wool turns into gold, shown here. Spend it in the menu below.",
            "Let's look at the settings.",
            "Here you change the language, music and sound. Close the window to go on.",
            "Tap anywhere to go on shearing.",
            "Tap anywhere to go on shearing.",
            null,
        }, Dialogs(output));
        Assert.Contains("TouchMaskEventCapture Block", output);
        Assert.DoesNotContain("Error", output);

        string second = HostRun.Run(dir, "wait 8", "show", "quit");
        Assert.DoesNotContain("guide.GetGuideCurrentStep", second);
        Assert.Equal(new string[] { null }, Dialogs(second));
    }
}

/// <summary>The rules a guide start and end rest on, on the running game's own guide data.</summary>
[Collection("Game")]
public class GuideRuleTests {
    static GuideDataHandler Guides => DataHandler<GuideDataHandler>.Instance;

    static void Save(int id, int triggers, int completes, bool complete) {
        Guides.SetUserData(id.ToString(), new Dictionary<string, object> {
            { "id", id }, { "triggerCount", triggers }, { "completeCount", completes }, { "stepId", 0 }, { "complete", complete },
        }, true);
    }

    static int Count(int id, string key) => DictionaryConvert.intValue(Guides.GetGuideData(id), key);

    [Fact]
    public void TriggerLimitCompleteLimitAndTheBlockingLayerRunGuideFiveTwice() {
        // Guide 2 triggered once (its limit) without completing: the limit holds it back, and being
        // incomplete it does not complete guide 5 (RelevanceIds 2). Guide 1 is complete on every load.
        Save(1, 0, 0, false);
        Save(2, 1, 0, false);
        Save(5, 0, 0, false);
        Guides.ReloadUserData();
        Assert.True(Guides.GetGuideComplete(1));
        Assert.Null(Guides.GetGuideData(6)); // discarded: no record and no live guide
        Assert.Null(Guides.GetGuideInstanceData(6));
        for (int run = 1; run <= 2; run++) {
            GameFixture.Frames(30);
            Assert.Equal(5, Guides.CurrentGuideData?.GuideConfig.Id);
            Assert.Equal(GlobalControlType.Guide, Global.Instance.controlType);
            int blocked = 0;
            NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, msg => blocked++);
            StageDriver.Click(GameFixture.Find("GuideNodeLayer/touchGuideNode"));
            NotificationCenter.Default.RemoveRegister(this);
            Assert.Equal(1, blocked);
            Assert.Equal((run, run, run == 2), (Count(5, "triggerCount"), Count(5, "completeCount"), Guides.GetGuideComplete(5)));
        }
        GameFixture.Frames(30);
        Assert.False(Guides.IsGuiding);
        Assert.Equal(GlobalControlType.User, Global.Instance.controlType);
        Assert.False(Global.Instance.GuideLayer.visible);
        Save(2, 1, 1, true);
        Guides.ReloadUserData();
    }

    [Fact]
    public void PendingGuideCompletesOnLoadWhenARelevantGuideIsComplete() {
        Save(2, 1, 1, true);
        Save(5, 0, 0, false);
        Guides.ReloadUserData();
        Assert.True(Guides.GetGuideComplete(5));
        GameFixture.Frames(30);
        Assert.False(Guides.IsGuiding);
    }
}
