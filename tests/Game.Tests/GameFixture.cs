using System;
using FairyGUI;
using UnityEngine;
using Xunit;

/// <summary>
/// The game started once in this test process, from scene 0 through the host's own scene setup,
/// with its saved data in a folder of its own; the tests of the "Game" collection share it and
/// leave it on the main screen. Its guides are completed at the start, as the loading screen's
/// skip-guides choice does, so that no guide holds the screen (the guide tests run the host).
/// </summary>
public class GameFixture : IDisposable {
    public const float FrameTime = 1f / 60f;

    public GameFixture() {
        Application.SetPersistentDataPath(HostRun.NewDataDir());
        Scenes.Register();
        EngineLoop.Start();
        for (int i = 0; i < 1200 && StageDriver.Find("EducationAdapterNode") == null; i++) {
            EngineLoop.Step(FrameTime);
        }
        DataHandler<GuideDataHandler>.Instance.TestCompleteAllGuide();
        Frames(60);
    }

    /// <summary>Runs frames of game time, as fast as they go.</summary>
    public static void Frames(int count) {
        for (int i = 0; i < count; i++) {
            EngineLoop.Step(FrameTime);
        }
    }

    public static GObject Find(string path) {
        GObject found = StageDriver.Find(path);
        Assert.True(found != null, "not on screen: " + path + "\n" + StageDriver.Dump());
        return found;
    }

    public void Dispose() {
        EngineLoop.Quit();
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> {
}
