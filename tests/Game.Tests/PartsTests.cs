/*
 * Exercises smaller parts of the shared game: local notifications, the network loading indicator,
 * pooled locus animations, alert windows, the skeleton part collider, avatar loading and caching,
 * screenshots, tracking event names and the custom image loader. Until and Show step frames so
 * that asynchronous work and window openings finish before the assertions. PngFile writes a real
 * PNG into a fresh folder for the loaders to read. The notification test runs its own host process
 * and reads its log and saved preferences; the others act on the running game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonUI;
using FairyGUI;
using GameHTTP;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class PartsTests {
    static T Until<T>(Func<T> get, int frames = 600) where T : class {
        // Polls once per frame for up to 600 frames, ten seconds of game time, and returns
        // whatever get gives last, which may still be null.
        for (int i = 0; i < frames && get() == null; i++) {
            GameFixture.Frames(1);
        }
        return get();
    }

    static void Show(IPopupWindow window) {
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        // Twenty frames let the window finish opening before it is clicked.
        GameFixture.Frames(20);
    }

    static string PngFile(int w, int h) {
        string path = Path.Combine(HostRun.NewDataDir(), "a.png");
        File.WriteAllBytes(path, new Texture2D(w, h).EncodeToPNG());
        return path;
    }

    [Fact]
    public void NotificationsRegisterOnFirstLoginAndScheduleOnBladeUpgradeAndFocusLoss() {
        string dir = HostRun.NewDataDir();
        string output = HostRun.Run(dir, "wait 8", "swipe EducationAdapterNode/adapterNode/moveNode 0 533 750 533", "wait 2",
            "click EducationAdapterNode/adapterNode/cellList/3", "focus false", "quit");
        // Each command echo starts a new part: 0 is startup, 1 the swipe, 2 the click on cell 3, 3
        // the focus loss; only the last two may schedule.
        string[] parts = output.Split(new[] { "> swipe", "> click", "> focus false" }, StringSplitOptions.None);
        Assert.Contains("notifications: cancel all", parts[0]);
        Assert.DoesNotContain("notifications: schedule", parts[0] + parts[1]);
        Assert.Contains("notifications: schedule 1 in 86400s", parts[2]);
        Assert.Contains("notifications: schedule 1 in 86400s", parts[3]);
        // The registration flag is persisted in the host's playerprefs.json inside the data
        // folder.
        Assert.Contains("\"RegisterNotifcation\": 1", File.ReadAllText(Path.Combine(dir, "playerprefs.json")));
    }

    [Fact]
    public void NetworkLoadingShowsWhileARequestRuns() {
        var node = (NetworkLoadingUI.NetworkLoadingNode)Global.Instance.loadingNode;
        var quiet = new HTTPRequest("Pay", "none", null) { PopupType = ErrorPopupType.None, IndicatorType = ActivityIndicatorType.None };
        quiet.RequestStart();
        // A request with IndicatorType None leaves the loading node hidden; the second one, with
        // the default indicator, shows it.
        Assert.False(node.show);
        var request = new HTTPRequest("Pay", "always", null) { PopupType = ErrorPopupType.None };
        request.RequestStart();
        Assert.True(node.show && node.visible);
        // Waits up to 900 short sleeps and frames until neither request is still Sent, then
        // expects the indicator gone.
        for (int i = 0; i < 900 && (request.Status == HTTPRequestStatus.Sent || quiet.Status == HTTPRequestStatus.Sent); i++) {
            System.Threading.Thread.Sleep(5);
            GameFixture.Frames(1);
        }
        Assert.False(node.show || node.visible);
    }

    [Fact]
    public void LocusAnimationsPlayAndGoBackToThePool() {
        var locus = (LocusAnimationNode)GameFixture.Find("LocusAnimationNode");
        ObjectConfig gold = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resourceGold");
        ObjectNode icon = locus.CreateObjectNode(new Vector2(10, 10), gold, true);
        ObjectLocusNode path = locus.CreateObjectLocusNode(icon, new Vector2(10, 10), new Vector2(300, 600), false);
        IncomeCountNode count = locus.CreateIncomeCountNode(new ObjectKeyCount { Key = "resourceGold", Count = 5 }, 1, new Vector2(50, 50));
        EffectPoolNode effect = locus.CreateEffectPoolNode(new Vector2(0, 0), new Vector2(40, 40));
        Assert.Equal("+5", count.countLabel.text);
        Assert.Equal(gold.FullUrl, count.iconNode.url);
        Assert.Same(locus.resourceAnimationNode, icon.parent);
        GameFixture.Frames(240);
        // After 240 frames every node has finished and been detached, and the pool hands back the
        // very same instances, so they were recycled rather than disposed.
        Assert.True(icon.parent == null && path.parent == null && count.parent == null && effect.parent == null);
        Assert.Same(icon, locus.GetFromPool(ObjectNode.URL));
        Assert.Same(path, locus.GetFromPool(ObjectLocusNode.URL));
        Assert.Same(count, locus.GetFromPool(IncomeCountNode.URL));
        Assert.Same(effect, locus.GetFromPool(EffectPoolNode.URL));
    }

    [Fact]
    public void AlertsShowTheirKindAndRunCallbacksOnce() {
        int ok = 0, cancel = 0;
        var onlyOk = new SimpleAlertWindow("T", "C", () => ok++);
        Show(onlyOk);
        Assert.Equal("onlyOkBtn", onlyOk.mainNode.adapterNode.contentNode.status.selectedPage);
        StageDriver.Click(onlyOk.ConfirmButton);
        // The second click checks that the callback runs once even when the button is clicked
        // again.
        StageDriver.Click(onlyOk.ConfirmButton);
        GameFixture.Frames(20);
        Assert.True(ok == 1 && onlyOk.isDisposed);

        // stayAfterCancelEvent keeps the window up after cancel; setting stayAfterConfirmEvent
        // later does the same for confirm, so ok reaches 2 while the window still shows.
        var both = new SimpleAlertWindow("T", "C", () => ok++, () => cancel++) { stayAfterCancelEvent = true };
        Show(both);
        Assert.Equal("confirmBtn", both.mainNode.adapterNode.contentNode.status.selectedPage);
        StageDriver.Click(both.CancelButton);
        StageDriver.Click(both.CancelButton);
        GameFixture.Frames(20);
        Assert.True(cancel == 1 && ok == 1 && both.isShowing);
        both.stayAfterConfirmEvent = true;
        StageDriver.Click(both.ConfirmButton);
        Assert.True(ok == 2 && both.isShowing);
        both.CloseBtnEvent();

        var none = new SimpleAlertWindow("T", "C", CommonUI.SimpleAlertWindowType.NoBtn, null, () => cancel++);
        Show(none);
        Assert.Equal("noBtn", none.mainNode.adapterNode.contentNode.status.selectedPage);
        none.CloseBtnEvent();

        int sure = 0;
        var sureWindow = new AlertSurePopupWindow("Title", "Text", okEvent: () => sure++);
        Show(sureWindow);
        Assert.Equal("Text", sureWindow.mainNode.adapterNode.contentLabel.text);
        StageDriver.Click(sureWindow.ConfirmButton);
        StageDriver.Click(sureWindow.ConfirmButton);
        GameFixture.Frames(20);
        // cancel reaches 2 here, so the two CloseBtnEvent calls together ran one cancel callback.
        Assert.True(sure == 1 && cancel == 2 && sureWindow.isDisposed && both.isDisposed && none.isDisposed);
    }

    [Fact]
    public void SkeletonPartFixtureFollowsItsRegion() {
        var owner = new GameObject("unit");
        var sa = new GameObject("sa", typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();
        var slot = new Slot(sa.Skeleton.FindBone("root")) { Attachment = new RegionAttachment("images/sheep") { Width = 20, Height = 10, X = 5 } };
        var part = new SkeletonPartFixture { unit = new BodyUnit(owner), sa = sa, slot = slot, name = "sheep" };
        part.bodyUserData = SkeletonPartFixture.getBodyUserData(part.name, slot.Attachment.Name);
        part.updateFixture(0);
        var collider = owner.GetComponent<PolygonCollider2D>();
        Assert.Equal("body", part.unit.getFixtureUserData(collider));
        // The first corner comes from the region's offset and half size: X is 5 − 20/2 = −5 and Y
        // is 0 − 10/2 = −5; centerX follows the offset, 5.
        Assert.Equal(new Vector2(-5, -5), collider.GetPath(0)[0]);
        Assert.Equal(5f, part.centerX);
        slot.Attachment = null;
        part.updateFixture(1);
        // With no attachment, the next update removes the collider from the owner.
        Assert.False(part.colliderExist);
        Assert.Null(owner.GetComponent<PolygonCollider2D>());
        part.stop();
        // Names ending in Useless, with or without the images/ prefix, map to other, the part's
        // own name maps to body, and an unrelated name maps to null.
        Assert.Equal(new[] { "other", "other", "body", null }, new[] { "sheepUseless", "images/sheepUseless", "sheep", "goat" }.Select(n => SkeletonPartFixture.getBodyUserData("sheep", n)));
    }

    [Fact]
    public void AvatarsLoadSaveAndComeFromTheCache() {
        var results = new List<Dictionary<string, object>>();
        string userId = Guid.NewGuid().ToString("N");
        var first = new UserAvatarData { AutoDelete = true };
        first.AddUserAvatarTexture(userId, "1", "file://" + PngFile(16, 12), true, true);
        first.DoLoadAvatarTexture(r => results.Add(r));
        Until(() => results.FirstOrDefault());
        Assert.Equal(16, ((Texture2D)results[0]["texture"]).width);
        // The first load also writes the avatar to the user's avatar path, which the second load
        // reads.
        Assert.True(File.Exists(Global.Instance.GetUserAvatarPath(userId)));
        var cached = new UserAvatarData();
        cached.AddUserAvatarTexture(userId, "2", null);
        cached.DoLoadAvatarTexture(r => results.Add(r));
        // The cached load is checked without Until, so it must report within the same call.
        Assert.Equal(12, ((Texture2D)results[1]["texture"]).height);

        string notImage = Path.Combine(HostRun.NewDataDir(), "b.png");
        File.WriteAllText(notImage, "no image");
        var platform = new UserAvatarData();
        platform.AddPlatformAvatarTexture("facebook", Guid.NewGuid().ToString("N"), "file://" + notImage);
        platform.DoLoadAvatarTexture(r => results.Add(r));
        Until(() => results.Count > 2 ? results[2] : null);
        // A file that is not an image still produces a result, only without a texture entry.
        Assert.False(results[2].ContainsKey("texture"));
    }

    [Fact]
    public void ScreenshotHandsATextureOfTheObjectsSize() {
        GObject top = GameFixture.Find("EducationAdapterNode");
        Texture2D shot = null;
        ShareScreenshotsTextHelper.Screenshots(top, t => shot = t);
        Until(() => shot);
        // Two more frames let the helper remove its behaviour from Global's game object.
        GameFixture.Frames(2);
        Assert.Equal(((int)top.width, (int)top.height), (shot.width, shot.height));
        Assert.Null(Global.Instance.gameObject.GetComponent<ShareScreenshotsBehaviour>());
    }

    [Fact]
    public void TrackingSendsCustomInAppEventNames() {
        // Collects the value of every CustomInAppEvents field to check all sent event keys and
        // parameter keys against.
        var names = typeof(CustomInAppEvents).GetFields().Select(f => (string)f.GetValue(null)).ToHashSet();
        AdsManager.TrackingAds(0, CustomInAppEvents.SCENE_OUTPUTPROP);
        GameSDK.ChannelManager.Instance.TrackingClickButton("u", CustomInAppEvents.Ad_OUTPUTPROP_CLICK_BUTTON, 0);
        var sent = AppsFlyerSDK.AppsFlyer.sentEvents;
        Assert.Contains(sent, e => e.Key == CustomInAppEvents.EVENT_LEVEL_ACHIEVED && e.Value[CustomInAppEvents.EVENT_ID] == "0");
        // AD_VIEW must be the next-to-last event sent.
        Assert.Equal(CustomInAppEvents.AD_VIEW, sent[sent.Count - 2].Key);
        Assert.All(sent, e => Assert.True(names.Contains(e.Key) && e.Value.Keys.All(names.Contains), e.Key));
    }

    [Fact]
    public void LoadersOutsidePackagesGoThroughTheCustomLoader() {
        var icon = (ObjectNode)UIPackage.CreateObject("CommonUI", "ObjectNode");
        Assert.IsType<CustomLoader>(icon.iconNode);
        icon.iconNode.url = "file://" + PngFile(7, 9);
        // A file URL loads through CustomLoader and yields the 7×9 image's height; an unknown res
        // path leaves the texture null.
        Assert.Equal(9, icon.iconNode.texture.height);
        icon.iconNode.url = "res/none";
        Assert.Null(icon.iconNode.texture);
        icon.Dispose();
    }
}
