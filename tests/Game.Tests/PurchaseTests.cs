/*
 * Drives the menu's remove-ads cell and the purchasing callbacks through the game's IAP manager,
 * then checks the alerts, the saved shop flags and the menu that result. The tests share the live
 * scene of the "Game" collection, so they leave the store as they found it. The approved-purchase
 * test resets the product count, saves, and starts a new store session in a finally block. The
 * init-failure test also starts a new session. CloseAlert reads and dismisses the simple alert and
 * is reused by the settings tests.
 */
using System.Linq;
using EducationUI;
using FairyGUI;
using GamePurchasing;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The menu's remove-ads cell; the billing stand-in refuses unless the test approves.</summary>
[Collection("Game")]
public class PurchaseTests {
    /// <summary>
    /// Path prefix of the alert's content node. Appending "contentLabel" or "confirmButton" gives
    /// the full node path.
    /// </summary>
    const string Alert = "SimpleAlertWindow/AlertNode/adapterNode/contentNode/";
    const string RemoveAdsId = "com.idlegame.removeads";

    /// <summary>
    /// Both properties look up the singleton on every access, so after a store rebuild they reach
    /// whatever instance is current.
    /// </summary>
    static IAPManager Iap => SingletonData<IAPManager>.Instance;
    static ShopDataHandler Shop => DataHandler<ShopDataHandler>.Instance;

    /// <summary>
    /// Finds the cell by its status controller page rather than by position. FirstOrDefault returns
    /// null once the cell has left the list, which the tests use to tell whether ads were removed.
    /// </summary>
    static MenuCellNode RemoveAdsCell() => ((GList)GameFixture.Find("EducationAdapterNode/adapterNode/cellList")).GetChildren()
        .Cast<MenuCellNode>().FirstOrDefault(c => c.node.status.selectedPage == "removeAd");

    /// <summary>
    /// The label is read before the click because the confirm button closes the window. After 30
    /// frames the window must be gone, so a caller fails here if the alert stays open.
    /// </summary>
    internal static string CloseAlert() {
        string text = ((GTextField)GameFixture.Find(Alert + "contentLabel")).text;
        StageDriver.Click(GameFixture.Find(Alert + "confirmButton"));
        GameFixture.Frames(30);
        Assert.Null(StageDriver.Find("SimpleAlertWindow"));
        return text;
    }

    /// <summary>A new store session with nothing bought; PurchaseInitialized refreshes the menu.</summary>
    static void NewStore() {
        // Every configured IAP product is registered. Only the removeAds type becomes
        // NonConsumable; all other types are added as Consumable.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ShopProductConfig c in Shop.IAPProductConfigs) {
            builder.AddProduct(c.ProductIdentifier, c.Type == ShopProductType.removeAds ? ProductType.NonConsumable : ProductType.Consumable);
        }
        // The IAP manager is passed as the store listener, so its own initialization callback
        // runs.
        UnityPurchasing.Initialize(Iap, builder);
        // Two frames give that callback time to refresh the menu before the caller looks at it.
        GameFixture.Frames(2);
    }

    [Fact]
    public void UnpaidPurchaseIsRefusedWithAnAlertAndAdsStayOn() {
        MenuCellNode cell = RemoveAdsCell();
        // A tuple compares the name, description and price labels in a single assertion.
        Assert.Equal(("Remove Ads", "No more ads, boosts at once.", "$0.99"),
            (cell.node.nameLabel.text, cell.node.descLabel.text, cell.node.removeAdPriceLabel.text));
        // No purchase was approved, so the click is refused. Five frames let the refusal alert
        // appear before CloseAlert reads it.
        StageDriver.Click(cell);
        GameFixture.Frames(5);
        Assert.Equal("Cannot connect to the store, please try again later.", CloseAlert());
        Assert.False(Shop.adsRemoved);
        Assert.NotNull(RemoveAdsCell());
    }

    [Theory]
    [InlineData(PurchaseFailureReason.UserCancelled, false)]
    [InlineData(PurchaseFailureReason.PurchasingUnavailable, false)]
    [InlineData(PurchaseFailureReason.ProductUnavailable, true)]
    public void OnlyFailuresThePlayerDidNotChooseShowTheConnectionAlert(PurchaseFailureReason reason, bool alert) {
        // OnPurchaseFailed is called directly, skipping the cell. Per the inline data,
        // UserCancelled and PurchasingUnavailable show no alert, while ProductUnavailable shows
        // one.
        Iap.OnPurchaseFailed(Iap.GetProduct(RemoveAdsId), reason);
        GameFixture.Frames(5);
        Assert.Equal(alert, StageDriver.Find("SimpleAlertWindow") != null);
        // The alert is closed only when it appeared, so the next test starts with no window open.
        if (alert) {
            CloseAlert();
        }
    }

    [Fact]
    public void PurchaseThatCannotStartSaysSoAndNamesDisabledBilling() {
        // An initialization failure with PurchasingUnavailable leads the cell click to the log-in
        // alert instead of the connection alert. The assertion after NewStore expects
        // billingDisabled to be cleared again.
        Iap.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        StageDriver.Click(RemoveAdsCell());
        GameFixture.Frames(5);
        Assert.Equal("Please log in to Google Services to make the purchase.", CloseAlert());
        // A fresh store session resets the billing state so later tests in the collection can buy.
        NewStore();
        Assert.False(Iap.billingDisabled);
    }

    [Fact]
    public void ApprovedPurchaseRemovesAdsClaimsEveryTransactionAndGrantsAdsAtOnce() {
        // The gem total is recorded before buying, and granted starts as null so the test can tell
        // whether the ad callback ran at all.
        EducationData data = EducationNode.Instance.mainData;
        double gems = data.getTotalGem;
        bool? granted = null;
        // The finally block runs even when an assertion fails, so the remove-ads count and store
        // are always reset for the shared scene.
        try {
            // a pending gem pack is claimed and listed with the remove-ads purchase
            PurchasingDriver.ApproveNextPurchase();
            // The gem pack is approved and bought first. The next approval then covers the
            // remove-ads purchase started by the cell click.
            Assert.True(Iap.PurchaseProduct("com.idlegame.gem100"));
            GameFixture.Frames(2);
            PurchasingDriver.ApproveNextPurchase();
            StageDriver.Click(RemoveAdsCell());
            GameFixture.Frames(5);

            const string Window = "IAPTransactionWindow/IAPTransactionMainNode/adapterNode/mainNode/";
            // The transaction window lists a single row with the count "+100", and the gem total
            // rises by exactly 100.
            Assert.Equal(1, ((GList)GameFixture.Find(Window + "list")).numItems);
            Assert.Equal("+100", ((GTextField)GameFixture.Find(Window + "list/0/cellNode/countLabel")).text);
            Assert.Equal(gems + 100, data.getTotalGem);
            // An empty verified-data list means no transaction is left unclaimed after the window
            // opened.
            Assert.Empty(Iap.GetVerifiedIAPData());
            Assert.True(Shop.adsRemoved);
            Assert.Null(RemoveAdsCell());
            StageDriver.Click(GameFixture.Find(Window + "getBtn"));
            GameFixture.Frames(30);
            Assert.Null(StageDriver.Find("IAPTransactionWindow"));

            // Reloading the user data shows that adsRemoved was saved, not just held in memory.
            Shop.ReloadUserData();
            Assert.True(Shop.adsRemoved);
            // With ads removed, playRewardedVideoAd shows no ad and returns false, yet it calls
            // back with true, so the reward is granted at once.
            Assert.False(EducationNode.Instance.playRewardedVideoAd(r => granted = r));
            Assert.True(granted);

            // restore from the settings brings the owned product back once more
            SettingTests.Open();
            // "restireBtn" is the node's name as it stands. The restore raises the remove-ads
            // count to 2.
            StageDriver.Click(GameFixture.Find(SettingTests.W + "restireBtn"));
            GameFixture.Frames(5);
            Assert.Equal(2, Shop.shopProductDatas[ShopProductId.RemoveAds].currentCount);
            StageDriver.Click(GameFixture.Find(Window + "getBtn"));
            GameFixture.Frames(30);
            SettingTests.Close();
        } finally {
            // Zeroing the count, saving the cache, and starting a new store session brings the
            // cell back, which the assertion after the finally block checks.
            Shop.shopProductDatas[ShopProductId.RemoveAds].currentCount = 0;
            Shop.SaveCacheData();
            NewStore();
        }
        Assert.NotNull(RemoveAdsCell());
    }
}
