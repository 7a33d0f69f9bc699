/*
 * Renders one menu button in one of five roles: scene change, sheep speed, sheep output, buoy or
 * remove-ads. A reload method picks the role, stores its data and clears the other roles' fields;
 * all but remove-ads also take an EducationData and subscribe to its events. reloadView then fills
 * the child MenuNode's labels, icon and status page and sets touchable from level, max-level and
 * gold checks. buttonEvent acts on the stored role: it opens a scene window, spends gold and
 * upgrades, or starts a purchase. Gold and level events redraw the cell, and Dispose unsubscribes.
 * node must be bound by ConstructFromXML before any reload runs.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine.Purchasing;

namespace EducationUI
{
    public partial class MenuCellNode : GButton
    {
        public const string URL = "ui://i5c3g3lslv78tadiya";

        /// <summary>
        /// Selects the branch taken in both reloadView and buttonEvent.
        /// </summary>
        private MenuCellNodeType _type;

        /// <summary>
        /// Used only in the scene-change role; null means no next scene.
        /// </summary>
        private EventData _nextEventData;

        private FishData _fishData;

        private BuoyData _buoyData;

        private ShopProductConfig _shopProductConfig;

        /// <summary>
        /// Source of gold, levels and upgrades, and of the events this cell listens to; Dispose
        /// clears it after unsubscribing.
        /// </summary>
        private EducationData eduData;

        /// <summary>
        /// The child at index 0, bound in ConstructFromXML; every reload writes its labels and
        /// pages.
        /// </summary>
        public MenuNode node;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
        }

        public override void Dispose()
        {
            // Removing a handler that was never added does nothing in C#, so both are removed
            // whatever role subscribed.
            if(eduData != null)
            {
                eduData.changeResourceEvent -= changeResourceEvent;
                eduData.changeLevelEvent -= changeLevelEvent;
                eduData = null;
            }

            _nextEventData = null;
            _fishData = null;
            _buoyData = null;
            _shopProductConfig = null;
            base.Dispose();
        }

        public void reloadChangeSceneData(EducationData educationData)
        {
            _type = MenuCellNodeType.ChangeScene;
            _fishData = null;
            _buoyData = null;
            _shopProductConfig = null;
            this.eduData = educationData;
            // Removing before adding keeps a single subscription when the cell is reloaded again
            // with the same EducationData.
            eduData.changeLevelEvent -= changeLevelEvent;
            eduData.changeLevelEvent += changeLevelEvent;
            // 获取下一个场景数据
            _nextEventData = eduData.getNextEventData();
            reloadView();
        }

        /// <summary>
        /// The resource subscription lets a change in total gold re-run the affordability check in
        /// reloadView.
        /// </summary>
        public void reloadFishSpeedData(FishData fishData, EducationData educationData)
        {
            _buoyData = null;
            _fishData = null;
            _shopProductConfig = null;
            _nextEventData = null;
            _type = MenuCellNodeType.FishSpeed;
            _fishData = fishData;
            eduData = educationData;
            eduData.changeResourceEvent -= changeResourceEvent;
            eduData.changeResourceEvent += changeResourceEvent;
            FishUIData temp = eduData.fishUIData;
            node.iconNode.url = temp.objectConfig.Url;
            reloadView();
        }
        public void reloadFishOutputData(FishData fishData, EducationData educationData)
        {
            _buoyData = null;
            _shopProductConfig = null;
            _nextEventData = null;
            _type = MenuCellNodeType.FishOutput;
            _fishData = fishData;
            this.eduData = educationData;
            eduData.changeResourceEvent -= changeResourceEvent;
            eduData.changeResourceEvent += changeResourceEvent;
            FishUIData temp = eduData.fishUIData;
            node.iconNode.url = temp.objectConfig.Url;
            reloadView();
        }

        /// <summary>
        /// The buoy icon is set here only; the buoy branch of reloadView leaves iconNode untouched.
        /// </summary>
        public void reloadBuoyData(BuoyData buoyData, EducationData educationData)
        {
            _fishData = null;
            _shopProductConfig = null;
            _nextEventData = null;
            _type = MenuCellNodeType.Buoy;
            _buoyData = buoyData;
            this.eduData = educationData;
            eduData.changeResourceEvent -= changeResourceEvent;
            eduData.changeResourceEvent += changeResourceEvent;
            BuoyUIData uiData = eduData.getBuoyUIData(_buoyData);
            node.iconNode.url = uiData.objectConfig.Url;
            reloadView();
        }

        /// <summary>
        /// Does not set eduData or subscribe to events; the view depends only on the shop config
        /// and the store product.
        /// </summary>
        public void reloadRemoveAdData(ShopProductConfig shopProductConfig, EducationData educationData)
        {
            _buoyData = null;
            _fishData = null;
            _nextEventData = null;
            _shopProductConfig = shopProductConfig;
            _type = MenuCellNodeType.RemoveAd;
            reloadView();
        }

        private void reloadView()
        {
            if(_type == MenuCellNodeType.ChangeScene)
            {
                // The unlock level comes from the current event's config, not from the next event.
                int unlockLevel = eduData.currentEventData.config.UnlockLevel;
                if (_nextEventData != null && _nextEventData.id != 5)
                {
                    // For example, with unlock level 10, user level 12 shows the unlocking page
                    // and user level 8 shows the lock page with the level 10 text.
                    touchable = eduData.userData.userLevel >= unlockLevel && _nextEventData != null;
                    if (touchable)
                    {
                        node.status.selectedPage = "unlocking";
                        node.unlockLabel.text = Common.LocalizedStringForKey("unlock", true);
                    }
                    else
                    {
                        node.status.selectedPage = "lock";
                        node.lockLabel.text = string.Format(Common.LocalizedStringForKey("Lv:{0}", true), unlockLevel);
                    }
                    if (_nextEventData != null)
                    {
                        node.nameLabel.text = Common.LocalizedStringForKey(_nextEventData.objectConfig.Title, true);
                        node.descLabel.text = Common.LocalizedStringForKey(_nextEventData.objectConfig.Desc, true);
                        node.iconNode.url = _nextEventData.objectConfig.Url;
                    }
                    else
                    {
                        node.descLabel.text = Common.LocalizedStringForKey(EducationNode.Instance.mainData.currentEventData.objectConfig.Desc, true);
                        node.nameLabel.text = Common.LocalizedStringForKey(EducationNode.Instance.mainData.currentEventData.objectConfig.Title, true);
                        node.iconNode.url = EducationNode.Instance.mainData.currentEventData.objectConfig.Url;
                    }
                }else if(_nextEventData != null && _nextEventData.id == 5)
                {
                    node.nameLabel.text = "????";
                    node.descLabel.text = "????";
                    node.iconNode.url = "ui://EducationUI/SheepIcon5";
                    node.status.selectedPage = "lock";
                    node.lockLabel.text = _nextEventData!=null ? string.Format(Common.LocalizedStringForKey("Lv:{0}", true), unlockLevel) : string.Empty;
                }
                else
                {
                    // With no next event, the cell shows the current event's own title,
                    // description and icon.
                    node.descLabel.text = Common.LocalizedStringForKey(EducationNode.Instance.mainData.currentEventData.objectConfig.Desc, true);
                    node.nameLabel.text = Common.LocalizedStringForKey(EducationNode.Instance.mainData.currentEventData.objectConfig.Title, true);
                    node.iconNode.url = EducationNode.Instance.mainData.currentEventData.objectConfig.Url;
                }
            } else if (_type == MenuCellNodeType.FishSpeed)
            {
                node.levelLabel.text = string.Format(Common.LocalizedStringForKey("Lv:{0}", true), _fishData.speedLevel);
                if (_fishData.isSpeedMaxLevel)
                {
                    touchable = false;
                    node.levelLabel.text = Common.LocalizedStringForKey("MAX", true);
                    node.status.selectedPage = "maxLevel";
                }
                else
                {
                    // The comparison is strict: a cost of 100 with exactly 100 gold shows the
                    // not-enough page and blocks the click.
                    touchable = _fishData.speedCost < eduData.getTotalGold;
                    node.priceLabel.text = ObjectConvert.toMPString(_fishData.speedCost);
                    if (touchable)
                    {
                        node.status.selectedPage = "unlock";
                    }
                    else
                    {
                        node.status.selectedPage = "notenough";
                    }
                }
                node.iconNode.url = "ui://EducationUI/FishSpeedIcon";
                // Shown speed is divided by the speed multiplier and printed with two decimals, so
                // 3 divided by 2 shows "1.50".
                double speed = _fishData.speed / EducationNode.Instance.mainData.multipleSpeed;
                node.descLabel.text = string.Format(Common.LocalizedStringForKey("sheepSpeedDesc", true), speed.ToString("#0.00"));
                node.nameLabel.text = Common.LocalizedStringForKey("sheepSpeedName", true);
            } else if(_type == MenuCellNodeType.FishOutput)
            {
                node.levelLabel.text = string.Format(Common.LocalizedStringForKey("Lv:{0}", true), _fishData.outputLevel);
                if (_fishData.isOutputMaxLevel)
                {
                    touchable = false;
                    node.levelLabel.text = Common.LocalizedStringForKey("MAX", true);
                    node.status.selectedPage = "maxLevel";
                }
                else
                {
                    touchable = _fishData.outputCost < eduData.getTotalGold;
                    node.priceLabel.text = ObjectConvert.toMPString(_fishData.outputCost);
                    if (touchable)
                    {
                        node.status.selectedPage = "unlock";
                    }
                    else
                    {
                        node.status.selectedPage = "notenough";
                    }
                }
                node.iconNode.url = "ui://EducationUI/FishOutputIcon";
                // Unlike speed, output is multiplied by its multiplier before formatting.
                double output = _fishData.output * EducationNode.Instance.mainData.multipleOutput;
                node.descLabel.text = string.Format(Common.LocalizedStringForKey("sheepOutPutDesc", true), ObjectConvert.toMPString(output));
                node.nameLabel.text = Common.LocalizedStringForKey("sheepOutPutName", true);
            } else if(_type == MenuCellNodeType.Buoy)
            {
                node.levelLabel.text = string.Format(Common.LocalizedStringForKey("Lv:{0}", true), _buoyData.level);
                node.descLabel.text = string.Format(Common.LocalizedStringForKey(_buoyData.objectConfig.Desc, true), _buoyData.speed.ToString("#0.00"));
                node.nameLabel.text = Common.LocalizedStringForKey(_buoyData.objectConfig.Title, true);
                // Max level is checked before lock status, so a maxed buoy never shows the lock
                // page.
                if (_buoyData.isMaxLevel)
                {
                    touchable = false;
                    node.levelLabel.text = Common.LocalizedStringForKey("MAX", true);
                    node.status.selectedPage = "maxLevel";
                } else if (_buoyData.status == 1)
                {
                    touchable = false;
                    node.status.selectedPage = "lock";
                }
                else
                {
                    touchable = _buoyData.cost < eduData.getTotalGold;
                    node.priceLabel.text = ObjectConvert.toMPString(_buoyData.cost);
                    if (touchable)
                    {
                        node.status.selectedPage = "unlock";
                    }
                    else
                    {
                        node.status.selectedPage = "notenough";
                    }
                }
            }else if(_type == MenuCellNodeType.RemoveAd)
            {
                node.status.selectedPage = "removeAd";
                node.iconNode.url = "ui://EducationUI/RemoveAdIcon";
                Product product = SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(_shopProductConfig.ProductIdentifier);
                // Uses the store's localized price when the product is found; otherwise it falls
                // back to the configured price in a dollar pattern.
                node.removeAdPriceLabel.text = ObjectConvert.isNull(product) ? 
                    string.Format(Common.LocalizedStringForKey("$ {0}", true), _shopProductConfig.Price) 
                    : product.metadata.localizedPriceString;
                node.descLabel.text = Common.LocalizedStringForKey(_shopProductConfig.Desc, true);
                node.nameLabel.text = Common.LocalizedStringForKey(_shopProductConfig.Title, true);
            }
        }
        /// <summary>
        /// Gold is not checked here; this relies on reloadView having set touchable false when gold
        /// is short or the level is maxed.
        /// </summary>
        public void buttonEvent()
        {
            if(_type == MenuCellNodeType.ChangeScene)
            {
                // Id 5 opens the coming-soon window instead of the rebirth window; with no next
                // event the click does nothing, and the scene role never triggers an interstitial
                // ad.
                if (_nextEventData != null && _nextEventData.id != 5)
                {
                    RebirthWindow rebirthWindow = new RebirthWindow(_nextEventData);
                    SingletonData<PopupManager>.Instance.ShowWindow(rebirthWindow);
                }else if (_nextEventData != null && _nextEventData.id == 5)
                {
                    ComingSoonWindow comingSoonWindow = new ComingSoonWindow();
                    SingletonData<PopupManager>.Instance.ShowWindow(comingSoonWindow);
                }
            }
            else
            {
                if (_type == MenuCellNodeType.FishSpeed)
                {
                    double cost = _fishData.speedCost;
                    // Gold is spent before the upgrade, and reloadView then shows the new level,
                    // cost and affordability.
                    eduData.costGold(cost);
                    eduData.upgradeFishSpeed();
                    reloadView();
                }
                else if(_type == MenuCellNodeType.FishOutput)
                {
                    double cost = _fishData.outputCost;
                    eduData.costGold(cost);
                    eduData.upgradeFishOutput();
                    reloadView();
                }else if(_type == MenuCellNodeType.Buoy)
                {
                    double cost = _buoyData.cost;
                    eduData.costGold(cost);
                    eduData.upgradeBuoy(_buoyData);
                    reloadView();
                }
                else if(_type == MenuCellNodeType.RemoveAd)
                {
                    bool result = SingletonData<GamePurchasing.IAPManager>.Instance.PurchaseProduct(_shopProductConfig.ProductIdentifier);
                    // The alert text depends on whether billing is disabled; the interstitial
                    // below still runs after a failed purchase.
                    if (!result)
                    {
                        string content = SingletonData<GamePurchasing.IAPManager>.Instance.billingDisabled ? Common.LocalizedStringForKey("Please login to Google Service to make the purchase", true) : Common.LocalizedStringForKey("Purchase failed!", true);
                        CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow(string.Empty, content);
                        SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
                    }
                }
                // Every non-scene action ends with an interstitial ad request when
                // EducationNode.Instance exists.
                if (EducationNode.Instance != null)
                {
                    EducationNode.Instance.playInterstitialAd();
                }
            }
        }

        /// <summary>
        /// Only total-gold changes redraw, and they redraw in any role, which re-checks whether the
        /// cost can be paid.
        /// </summary>
        private void changeResourceEvent(int id)
        {
            if (id == (int)EducationResourceID.TotalGold)
            {
                reloadView();
            }
        }
        /// <summary>
        /// Only the scene role depends on the user level, so other roles ignore this event.
        /// </summary>
        private void changeLevelEvent(int level)
        {
            if (_type == MenuCellNodeType.ChangeScene)
            {
                reloadView();
            }
        }
        public static MenuCellNode CreateInstance()
        {
            return (MenuCellNode)UIPackage.CreateObject("EducationUI", "MenuCellNode");
        }

        /// <summary>
        /// node is bound here; a reload method called before this point throws
        /// NullReferenceException on node.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            node = (MenuNode)GetChildAt(0);
        }
    }
}
