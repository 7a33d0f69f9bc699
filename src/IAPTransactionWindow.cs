/*
 * Shows the purchase-success popup listing the granted items. If it is built without a list,
 * OnInit claims each verified IAP transaction with a known shop config. It removes a transaction
 * only when the claim succeeds, and lists every claimed reward except remove-ads products. While
 * it is open the gem resource UI stops reloading and the app may not quit. CloseBtnEvent turns gem
 * reloading back on and plays the gem animation.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using GamePurchasing;
using CommonUI;

public class IAPTransactionWindow : PopupWindow<IAPTransactionMainNode>
{
    private List<ObjectKeyCount> _objectKeyCounts;

    //设定默认参数值
    public IAPTransactionWindow() : base()
    {
        PackageName = "CommonUI";
        ResourceName = "IAPTransactionMainNode";
        // Stays true until CloseBtnEvent sets it back to false.
        educationNode.StopReloadResourceGemUI = true;
        CanAppQuit = false;
    }

    //用完整参数构造
    public IAPTransactionWindow(List<ObjectKeyCount> objectKeyCounts)
    {
        PackageName = "CommonUI";
        ResourceName = "IAPTransactionMainNode";
        educationNode.StopReloadResourceGemUI = true;
        CanAppQuit = false;
        _objectKeyCounts = objectKeyCounts;
    }

    protected override void OnInit()
    {
        base.OnInit();

        mainNode.adapterNode.fullScreenCloseButton.touchable = false;

        mainNode.adapterNode.mainNode.getBtn.onClick.Add(CloseBtnEvent);

        mainNode.adapterNode.mainNode.titleLabel.text = Common.LocalizedStringForKey("THANK YOU");
        mainNode.adapterNode.mainNode.contentLabel.text = Common.LocalizedStringForKey("BUY SUCCESS! YOU ARE THE REAL TYCOON!");

        // Only the parameterless constructor leaves the list null. A list passed to the
        // constructor is shown as it is, with no claiming.
        if (_objectKeyCounts == null)
        {
            _objectKeyCounts = new List<ObjectKeyCount>();

            List<IAPData> verifiedIAPDataList = SingletonData<IAPManager>.Instance.GetVerifiedIAPData();
            if (verifiedIAPDataList != null && verifiedIAPDataList.Count != 0)
            {
                foreach (var iapData in verifiedIAPDataList)
                {
                    ShopProductConfig shopProductConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(ObjectConvert.toInt(iapData.productId));
                    // A product id with no shop config is skipped entirely, so its transaction is
                    // neither claimed nor removed.
                    if (shopProductConfig != null)
                    {
                        if (shopProductConfig.Type == "removeAds")
                        {
                            //不需要展示去广告的奖励回调
                        }
                        else
                        {
                            var key = shopProductConfig.RewardKeyCount.Key;
                            var count = shopProductConfig.RewardKeyCount.Count;

                            ObjectKeyCount objectKeyCount = new ObjectKeyCount(key, count);
                            _objectKeyCounts.Add(objectKeyCount);
                        }

                        //claim reward
                        bool claimResult = educationData.claimShopProductReward(shopProductConfig);

                        if (claimResult)
                        {
                            //claim失败的商品不要去remove
                            SingletonData<IAPManager>.Instance.RemoveTransaction(iapData, true);
                        }
                    }
                }
            }
        }

        mainNode.adapterNode.mainNode.list.itemRenderer = this.itemRenderer;
        // Item count equals the list length, which keeps each index passed to itemRenderer in
        // range.
        mainNode.adapterNode.mainNode.list.numItems = _objectKeyCounts.Count;
    }

    public override void CloseBtnEvent()
    {
        educationNode.runGemAnimation(null,30);
        TapticEngine.TriggerError();
        educationNode.StopReloadResourceGemUI = false;

        base.CloseBtnEvent();
    }

    //========================================================
    private void itemRenderer(int index, GObject obj)
    {
        var objCount = _objectKeyCounts[index];
        ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objCount.Key);

        IAPTransactionRewardIconNode node = obj as IAPTransactionRewardIconNode;

        node.cellNode.iconNode.url = config.FullUrl;
        node.cellNode.nameLabel.text = Common.LocalizedStringForKey(config.Title);
        // A count of 50, for example, is shown as "+50".
        node.cellNode.countLabel.text = "+" + objCount.Count;
    }
}
