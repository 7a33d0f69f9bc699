using Xunit;

public class StartTests {
    [Fact]
    public void StartRunsEveryLoadingStepAndHandsOverToTheGameScene() {
        string dir = HostRun.NewDataDir();
        string output = HostRun.Run(dir, "wait 6", "show", "quit");
        string[] steps = { "StepInitSDK", "StepLoadInitAsset", "StepShowLabel", "StepCheckLocalData", "StepLogin",
            "StepCheckGuide", "StepCheckFacebookFriends", "StepInitScene", "StepReplaceScene" };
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
}
