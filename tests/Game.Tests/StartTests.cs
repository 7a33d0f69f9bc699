/*
 * Starts the game as a separate process through HostRun on a fresh data directory, then checks the
 * printed output. It checks that the loading steps run in order, that the GAME_SKIP_GUIDE alert
 * pauses loading until a button is clicked, and that a second start finds the same player.
 * AlertButtonTests instead uses the shared game scene: it shows the alert window directly and
 * counts which callback each button runs.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests {
    [Fact]
    public void StartRunsEveryLoadingStepAndHandsOverToTheGameScene() {
        string dir = HostRun.NewDataDir();
        string output = HostRun.Run(dir, "wait 6", "show", "quit");
        string[] steps = { "StepInitSDK", "StepLoadInitAsset", "StepShowLabel", "StepCheckLocalData", "StepLogin",
            "StepCheckGuide", "StepCheckFacebookFriends", "StepInitScene", "StepReplaceScene" };
        // Each step must be found after the previous match, at an index strictly greater than it,
        // so the steps have to appear in this order. The first step must also lie past index 0.
        int at = 0;
        foreach (string step in steps) {
            int next = output.IndexOf("DoLoadingStep step: " + step, at);
            Assert.True(next > at, step + " not run in order:\n" + output);
            at = next;
        }
        string screen = HostRun.LastScreen(output);
        Assert.Contains("EducationAdapterNode", screen);
        Assert.DoesNotContain("LoadingNode", screen);
        Assert.DoesNotContain("Error", output);
    }

    const string AlertButtons = "SimpleAlertWindow/AlertNode/adapterNode/contentNode/";

    /// <summary>With GAME_SKIP_GUIDE=1 the loading stops at the skip-guides alert until a button is clicked.</summary>
    static string RunSkippingGuides(string dir, params string[] commands) {
        // The child process reads the variable at start, so it is set before the run. It is
        // cleared in finally so other host runs load normally.
        Environment.SetEnvironmentVariable("GAME_SKIP_GUIDE", "1");
        try {
            return HostRun.Run(dir, commands);
        } finally {
            Environment.SetEnvironmentVariable("GAME_SKIP_GUIDE", null);
        }
    }

    /// <summary>
    /// Parses playerprefs.json from the run's data directory and returns the value under one key.
    /// </summary>
    static JsonElement Prefs(string dir, string key) {
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json"))).RootElement.GetProperty(key);
    }

    [Theory]
    [InlineData("confirmButton", true)]
    [InlineData("cancelButton", false)]
    public void SkipGuidesAlertButtonsBothSetSkipGuideAndTheFirstCompletesTheGuides(string button, bool completes) {
        string dir = HostRun.NewDataDir();
        string output = RunSkippingGuides(dir, "wait 6", "show", "click " + AlertButtons + button, "wait 6", "show", "quit");
        // Takes the output between the first "> show" and the first "> click", which is the screen
        // printed while the alert is open.
        string alert = output.Substring(output.IndexOf("> show"), output.IndexOf("> click") - output.IndexOf("> show"));
        Assert.Contains("SimpleAlertWindow", alert);
        Assert.Contains("versionLabel [Text] text=\"v" + UnityEngine.Application.version + "\"", alert);
        // No "StepCheckFacebookFriends" before the click shows that loading waits at the alert.
        Assert.DoesNotContain("StepCheckFacebookFriends", alert);
        string after = output.Substring(output.IndexOf("> click"));
        Assert.Contains("StepReplaceScene", after);
        Assert.Contains("EducationAdapterNode", HostRun.LastScreen(output));
        Assert.DoesNotContain("SimpleAlertWindow", HostRun.LastScreen(output));
        // Only the cancel button leaves the guides to start, so only its run logs
        // guide.GetGuideCurrentStep.
        Assert.Equal(!completes, after.Contains("guide.GetGuideCurrentStep"));
        // Both buttons save SkipGuide as 1.
        Assert.Equal(1, Prefs(dir, "SkipGuide").GetInt32());
        Assert.DoesNotContain("Error", output);
    }

    [Fact]
    public void SecondStartFindsTheSamePlayerAndSavedData() {
        string dir = HostRun.NewDataDir();
        string first = RunSkippingGuides(dir, "wait 6", "show", "click " + AlertButtons + "confirmButton", "wait 6", "quit");
        // Captures the user id shown on the first run's screen so it can be compared with the
        // stored id after the second start.
        string userId = Regex.Match(first, "userIdLabel \\[Text\\] text=\"(\\w+)\"").Groups[1].Value;
        Assert.NotEmpty(userId);
        // The second run sets no skip-guide variable, so any guide that started would come from
        // the saved data.
        string second = HostRun.Run(dir, "wait 6", "show", "quit");
        Assert.Contains("EducationAdapterNode", HostRun.LastScreen(second));
        // the guides completed in the first run are loaded from the saved data, so none starts
        Assert.DoesNotContain("guide.GetGuideCurrentStep", second);
        // the login keeps the player's id, else it would store a new one
        Assert.Equal(userId, Prefs(dir, "userHashId").GetString());
    }
}

/// <summary>The skip-guides alert's buttons: each runs its own callback only, once.</summary>
[Collection("Game")]
public class AlertButtonTests {
    [Theory]
    [InlineData("confirmButton", 1, 0)]
    [InlineData("closeButton", 1, 0)]
    [InlineData("cancelButton", 0, 1)]
    public void AlertButtonRunsOnlyItsCallback(string button, int oks, int cancels) {
        // Counters record how many times each callback runs. Confirm and close both run the
        // confirm callback.
        int ok = 0, cancel = 0;
        var alert = new CommonUI.SimpleAlertWindow("title", "content", () => ok++, () => cancel++);
        SingletonData<PopupManager>.Instance.ShowWindow(alert);
        GameFixture.Frames(30);
        // Thirty frames after showing let the window finish opening before the click.
        FairyGUI.StageDriver.Click(GameFixture.Find("SimpleAlertWindow/AlertNode/adapterNode/contentNode/" + button));
        GameFixture.Frames(30);
        Assert.Equal((oks, cancels), (ok, cancel));
        Assert.Null(FairyGUI.StageDriver.Find("SimpleAlertWindow"));
    }
}
