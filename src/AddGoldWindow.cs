/*
 * Shows the add-gold popup, which offers gold either through a rewarded video or through a second
 * button. Both reward paths work out the same amount from the ad entry of addGoldConfog. Each then
 * credits it through outputAddGold, marks the prop spent with setAdPropOverStatus, and sets
 * _getReward before closing. That way the overridden CloseBtnEvent plays the gold animation and
 * haptic only after a grant. When ads are removed, the ad button grants at once instead of playing
 * a video.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using AddGoldPropUI;

public class AddGoldWindow : PopupWindow<AddGoldPropUI.AddGoldMainNode>
{
    BaseUISource _uiSource;

    /// <summary>
    /// Set by each grant path before CloseBtnEvent runs; closing without a reward leaves it false
    /// and skips the animation.
    /// </summary>
    bool _getReward;
    public AddGoldWindow()
    {
        _uiSource = new BaseUISource(true, "AddGoldPropUI");
        AddUISource(_uiSource);
        PackageName = "AddGoldPropUI";
        ResourceName = "AddGoldMainNode";
    }

    public override void Dispose()
    {
        // Releases the package that the constructor registered through AddUISource, before the
        // base teardown.
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        mainNode.adapterNode.mainNode.doubleBtn.onClick.Add(adBtnEvent);
        mainNode.adapterNode.mainNode.tripleBtn.onClick.Add(costGemEvent);

        reloadCostGemView();
        reloadAdBtnStatus();

        // Uses the same adsRemoved flag that adBtnEvent branches on: index 0/1 when ads are
        // removed, and 1/0 otherwise.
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
    }

    //==============================================================================
    private void reloadAdBtnStatus(NotificationMessage msg = null)
    {
        var timeItem = educationData.addGoldConfog.ad;
        double moneyGain = educationData.getOfflineOutputByTime((int)timeItem.duration) * timeItem.extra;
        // Integer division that truncates, and only the label uses it. For example, notAd 3600 and
        // ad 1200 give X3, while 3000 and 1200 give X2. The amount actually granted is moneyGain.
        int multiplier = (int)educationData.addGoldConfog.notAd.duration / (int)timeItem.duration;
        mainNode.adapterNode.mainNode.doubleBtn.title = string.Format(Common.LocalizedStringForKey("get X{0} {1}"), multiplier, ObjectConvert.toMPString(moneyGain));
        // Re-enables the button on every call, including after a video that returned no reward.
        mainNode.adapterNode.mainNode.doubleBtn.touchable = true;
    }

    private void playAdResult(bool rewarded)
    {
        reloadAdBtnStatus();
        if (rewarded)
        {
            // 看广告奖励
            AdsManager.TrackingAds(EducationUI.EducationNode.Instance.mainData.currentEventData.id, "addGoldprop");
            // The grant must come before CloseBtnEvent so that _getReward is already true when the
            // close override checks it.
            getAdReward();
            this.CloseBtnEvent();
        }
    }

    private void getAdReward()
    {
        var timeItem = educationData.addGoldConfog.ad;
        double moneyGain = educationData.getOfflineOutputByTime((int)timeItem.duration) * timeItem.extra;
        educationData.outputAddGold(moneyGain, false, true);
        educationData.addGoldUIData.setAdPropOverStatus();
        _getReward = true;
    }

    //==============================================================================
    private void reloadCostGemView()
    {
        var timeItem = educationData.addGoldConfog.ad;
        double moneyGain = educationData.getOfflineOutputByTime((int)timeItem.duration) * timeItem.extra;
        // Reads the ad config entry, so this title shows the same amount that the ad path grants.
        mainNode.adapterNode.mainNode.tripleBtn.title = string.Format(Common.LocalizedStringForKey("get {0}"), ObjectConvert.toMPString(moneyGain));
    }

    //==============================================================================
    private void adBtnEvent()
    {
        if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
        {
            getAdReward();
            this.CloseBtnEvent();
        }
        else
        {
            // The grant arrives later through playAdResult; a result without a reward only
            // refreshes the button label.
            EducationUI.EducationNode.Instance.playRewardedVideoAd(playAdResult);

            // 点击打点
            GameSDK.ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId,
                "ad_offline_click", EducationUI.EducationNode.Instance.mainData.currentEventData.id);
        }
    }

    //==============================================================================
    private void costGemEvent()
    {
        var timeItem = educationData.addGoldConfog.ad;
        double moneyGain = educationData.getOfflineOutputByTime((int)timeItem.duration) * timeItem.extra;

        educationData.outputAddGold(moneyGain, false, true);
        educationData.addGoldUIData.setAdPropOverStatus();
        _getReward = true;
        this.CloseBtnEvent();
    }

    //==============================================================================
    public override void CloseBtnEvent()
    {
        if (_getReward)
        {
            EducationUI.EducationNode.Instance.runGoldAnimation();
            TapticEngine.TriggerError();
        }

        base.CloseBtnEvent();
    }
}
