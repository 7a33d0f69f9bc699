using System.Linq;
using EducationUI;
using FairyGUI;
using GameLib.NotificationCenter;
using GamePurchasing;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The menu's remove-ads cell against the billing stand-in: it refuses unless the test itself
/// approves the next purchase.
/// </summary>
[Collection("Game")]
public class PurchaseTests {
    const string Alert = "SimpleAlertWindow/AlertNode/adapterNode/contentNode/";
    const string RemoveAdsId = "com.idlegame.removeads";

    static IAPManager Iap => SingletonData<IAPManager>.Instance;
    static ShopDataHandler Shop => DataHandler<ShopDataHandler>.Instance;

    static MenuCellNode RemoveAdsCell() {
        var cells = ((GList)GameFixture.Find("EducationAdapterNode/adapterNode/cellList")).GetChildren().Cast<MenuCellNode>();
        return cells.FirstOrDefault(c => c.node.status.selectedPage == "removeAd");
    }

    static string CloseAlert() {
        string text = ((GTextField)GameFixture.Find(Alert + "contentLabel")).text;
        StageDriver.Click(GameFixture.Find(Alert + "confirmButton"));
        GameFixture.Frames(30);
        Assert.Null(StageDriver.Find("SimpleAlertWindow"));
        return text;
    }

    /// <summary>A new store session with nothing bought, as after a reinstall; the menu refreshes on it.</summary>
    static void NewStore() {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ShopProductConfig config in Shop.IAPProductConfigs) {
            builder.AddProduct(config.ProductIdentifier, config.Type == ShopProductType.removeAds ? ProductType.NonConsumable : ProductType.Consumable);
        }
        UnityPurchasing.Initialize(Iap, builder);
        GameFixture.Frames(2);
    }

    [Fact]
    public void UnpaidPurchaseIsRefusedWithAnAlertAndAdsStayOn() {
        MenuCellNode cell = RemoveAdsCell();
        Assert.Equal(("Remove Ads", "No more ads, boosts at once.", "$0.99"),
            (cell.node.nameLabel.text, cell.node.descLabel.text, cell.node.removeAdPriceLabel.text));
        StageDriver.Click(cell);
        GameFixture.Frames(5);
        Assert.Equal("Cannot connect to the store, please try again later.", CloseAlert());
        Assert.False(Shop.adsRemoved);
        Assert.Empty(Iap.GetVerifiedIAPData());
        Assert.NotNull(RemoveAdsCell());
    }

    [Theory]
    [InlineData(PurchaseFailureReason.UserCancelled, false)]
    [InlineData(PurchaseFailureReason.PurchasingUnavailable, false)]
    [InlineData(PurchaseFailureReason.ProductUnavailable, true)]
    public void OnlyFailuresThePlayerDidNotChooseShowTheConnectionAlert(PurchaseFailureReason reason, bool alert) {
        Iap.OnPurchaseFailed(Iap.GetProduct(RemoveAdsId), reason);
        GameFixture.Frames(5);
        Assert.Equal(alert, StageDriver.Find("SimpleAlertWindow") != null);
        if (alert) {
            CloseAlert();
        }
    }

    [Fact]
    public void PurchaseThatCannotStartSaysSoAndNamesDisabledBilling() {
        Iap.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        StageDriver.Click(RemoveAdsCell());
        GameFixture.Frames(5);
        Assert.Equal("Please log in to Google Services to make the purchase.", CloseAlert());
        NewStore();
        Assert.False(Iap.billingDisabled);
    }

    [Fact]
    public void StorePriceShowsOnceTheStoreHasStarted() {
        PurchasingDriver.prices[RemoveAdsId] = "1,09 €";
        try {
            NewStore();
            Assert.Equal("1,09 €", RemoveAdsCell().node.removeAdPriceLabel.text);
        } finally {
            PurchasingDriver.prices.Remove(RemoveAdsId);
            NewStore();
        }
    }

    [Fact]
    public void ApprovedPurchaseRemovesAdsClaimsEveryTransactionAndGrantsAdsAtOnce() {
        EducationData data = EducationNode.Instance.mainData;
        double gems = data.getTotalGem;
        bool? granted = null;
        Assert.True(EducationNode.Instance.playRewardedVideoAd(r => granted = r));
        Assert.Null(granted);
        GameFixture.Frames(60);
        try {
            // a gem pack bought earlier is still pending: its reward is claimed with the remove-ads purchase
            PurchasingDriver.ApproveNextPurchase();
            Assert.True(Iap.PurchaseProduct("com.idlegame.gem100"));
            GameFixture.Frames(2);
            Assert.Single(Iap.GetVerifiedIAPData());
            PurchasingDriver.ApproveNextPurchase();
            StageDriver.Click(RemoveAdsCell());
            GameFixture.Frames(5);

            const string Window = "IAPTransactionWindow/IAPTransactionMainNode/adapterNode/mainNode/";
            Assert.Equal("THANK YOU", ((GTextField)GameFixture.Find(Window + "titleLabel")).text);
            Assert.Equal("+100", ((GTextField)GameFixture.Find(Window + "list/0/cellNode/countLabel")).text);
            Assert.Equal(1, ((GList)GameFixture.Find(Window + "list")).numItems);
            Assert.Equal(gems + 100, data.getTotalGem);
            Assert.Empty(Iap.GetVerifiedIAPData());
            Assert.True(Shop.adsRemoved);
            Assert.Null(RemoveAdsCell());
            StageDriver.Click(GameFixture.Find(Window + "getBtn"));
            GameFixture.Frames(30);
            Assert.Null(StageDriver.Find("IAPTransactionWindow"));

            Shop.ReloadUserData();
            Assert.True(Shop.adsRemoved);
            Assert.False(EducationNode.Instance.playRewardedVideoAd(r => granted = r));
            Assert.True(granted);

            // restore from the settings brings the owned product back once more
            SettingTests.Open();
            StageDriver.Click(GameFixture.Find(SettingTests.W + "restireBtn"));
            GameFixture.Frames(5);
            Assert.Equal(2, Shop.shopProductDatas[ShopProductId.RemoveAds].currentCount);
            StageDriver.Click(GameFixture.Find(Window + "getBtn"));
            GameFixture.Frames(30);
            StageDriver.Click(GameFixture.Find("SettingWindow/SettingMainNode/adapterNode/closeButton"));
            GameFixture.Frames(60);
        } finally {
            Shop.shopProductDatas[ShopProductId.RemoveAds].currentCount = 0;
            Shop.SaveCacheData();
            NewStore();
        }
        Assert.NotNull(RemoveAdsCell());
    }
}
