/*
 * Popup that shows offline gold earnings and pays them out on close, scaled by a multiplier that
 * depends on the button the player picks. The constructor registers the synchronous UI package and
 * stores the amounts. OnInit wires the two buttons, fills in their titles and chooses controller
 * states by whether ads are removed. Each button sets _rate and then calls CloseBtnEvent, which
 * grants _addGold times _rate, zeroes the stored offline values and closes the window.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using OfflineRewardUI;
using UnityEngine;

public class OfflineRewardWindow : PopupWindow<OfflineRewardUI.OfflineRewardMainNode>
{
    private BaseUISource _uiSource;

    private double _addGold;
    private double _originAddGold;
    private int _resourceGoldKey;
    private ObjectKeyCount _costKeyCount;

    private OfflineRewardTripleUPButton _tripleBtn;
    private OfflineRewardDoubleUpButton _doubleBtn;

    /// <summary>
    /// Multiplier applied to _addGold on close. OnInit resets it to 1, so closing without either
    /// button grants the base amount.
    /// </summary>
    private float _rate;

    public OfflineRewardWindow(double originAddGold, double addGold, int resourceGoldKey)
    {
        _uiSource = new BaseUISource(true, "OfflineRewardUI");
        AddUISource(_uiSource);

        Debug.Log("_originAddGold " + originAddGold);
        Debug.Log("_resourceGoldKey " + resourceGoldKey);

        PackageName = "OfflineRewardUI";
        ResourceName = "OfflineRewardMainNode";

        _originAddGold = originAddGold;
        _addGold = addGold;
        _resourceGoldKey = resourceGoldKey;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        _tripleBtn = mainNode.adapterNode.mainNode.tripleBtn;
        _doubleBtn = mainNode.adapterNode.mainNode.doubleBtn;


        // The double button leads to the ad path and the triple button to the gem path; each
        // handler sets a different rate.
        _doubleBtn.onClick.Add(adBtnEvent);
        _tripleBtn.onClick.Add(costGemEvent);
        reloadAdBtnStatus();

        double goldValue = _addGold;
        mainNode.adapterNode.mainNode.tripleBtn.title =
            string.Format(Common.LocalizedStringForKey("get {0}"), goldValue.toMPString());

        // With ads removed, adStatus index 0 and doubleBtn status index 1 are chosen; otherwise
        // the opposite pair is chosen.
        if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
        {
            mainNode.adapterNode.mainNode.adStatus.selectedIndex = 0;
            mainNode.adapterNode.mainNode.doubleBtn.status.selectedIndex = 1;
        }
        else
        {
            mainNode.adapterNode.mainNode.adStatus.selectedIndex = 1;
            mainNode.adapterNode.mainNode.doubleBtn.status.selectedIndex = 0;
        }

        _rate = 1f;
    }

    private void reloadAdBtnStatus(NotificationMessage msg = null)
    {
        // Shows adsRate times the base amount, so with adsRate 5 and 200 gold it shows 1000.
        double addGold = DataHandler<OfflineDataHandler>.Instance.offlineConfig.adsRate * _addGold;

        mainNode.adapterNode.mainNode.doubleBtn.title =
            string.Format(Common.LocalizedStringForKey("get X5 {0}"), addGold.toMPString());
    }

    void playAdResult(bool rewarded)
    {
        // Only a rewarded result applies the ad rate and closes. A skipped or failed ad leaves the
        // window open with _rate unchanged.
        if (rewarded)
        {
            _rate = DataHandler<OfflineDataHandler>.Instance.offlineConfig.adsRate;
            AdsManager.TrackingAds(EducationUI.EducationNode.Instance.mainData.currentEventData.id, "offline_earnings");
            CloseBtnEvent();
        }
    }

    private void adBtnEvent()
    {
        // Players with ads removed get the ad rate at once, without watching a video.
        if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
        {
            _rate = DataHandler<OfflineDataHandler>.Instance.offlineConfig.adsRate;
            CloseBtnEvent();
        }
        else
        {
            EducationUI.EducationNode.Instance.playRewardedVideoAd(playAdResult);
            GameSDK.ChannelManager.Instance.TrackingClickButton(
                DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId,
                "ad_offline_click",
                EducationUI.EducationNode.Instance.mainData.currentEventData.id);
        }
    }

    private void costGemEvent()
    {
        // gemRate scales the payout. For example, 200 gold with a gemRate of 3 grants 600.
        _rate = DataHandler<OfflineDataHandler>.Instance.offlineConfig.gemRate;
        CloseBtnEvent();
    }

    public override void CloseBtnEvent()
    {
        EducationUI.EducationNode.Instance.mainData.outputAddGold(_addGold * _rate, false, true);
        // The stored offline amounts are zeroed only after outputAddGold has received the scaled
        // value.
        DataHandler<OfflineDataHandler>.Instance.offlineAddGold = 0;
        DataHandler<OfflineDataHandler>.Instance.originOfflineAddGold = 0;
        DataHandler<OfflineDataHandler>.Instance.resourceGoldKey = 0;
        EducationUI.EducationNode.Instance.runGoldAnimation();
        TapticEngine.TriggerError();
        // base.CloseBtnEvent runs last, after the grant, the reset and the animation have started.
        base.CloseBtnEvent();
    }
}
