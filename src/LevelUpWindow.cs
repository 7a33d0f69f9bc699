/*
 * Shows the level-up reward popup with two ways to take the level's gold. A rewarded video pays
 * getLevelUpGetGold times LevelUpAdGoldCF; the second button pays the plain amount and then plays
 * an interstitial ad. Both paths call upgradeLevel, credit gold through outputAddGold, and set
 * _getReward before CloseBtnEvent, whose override then plays the gold animation and haptic. When
 * ads are removed, the ad button grants the multiplied amount directly with no video.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using LevelUpUI;

public class LevelUpWindow : PopupWindow<LevelUpUI.LevelUpRewardMainNode>
{
    BaseUISource _uiSource;

    bool _getReward;
    public LevelUpWindow()
    {
        _uiSource = new BaseUISource(true, "LevelUpUI");
        AddUISource(_uiSource);
        PackageName = "LevelUpUI";
        ResourceName = "LevelUpRewardMainNode";
    }

    public override void Dispose()
    {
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
        // For example, a base of 1000 with a factor of 2 gives the title X2 and 2000.
        var moneyGain = educationData.getLevelUpGetGold()*EduParameter.LevelUpAdGoldCF;
        mainNode.adapterNode.mainNode.doubleBtn.title = string.Format(Common.LocalizedStringForKey("get X{0} {1}"), EduParameter.LevelUpAdGoldCF ,ObjectConvert.toMPString(moneyGain));
    }

    private void playAdResult(bool rewarded)
    {
        reloadAdBtnStatus();
        // A result without a reward leaves the window open with the refreshed label and no level
        // change.
        if (rewarded)
        {
            getAdReward();
            this.CloseBtnEvent();
            // 看广告奖励
            AdsManager.TrackingAds(EducationUI.EducationNode.Instance.mainData.currentEventData.id, "levelup");
        }
    }

    private void getAdReward()
    {
        // The gold is read before upgradeLevel, so the payout is the figure computed beforehand
        // rather than one taken after the level changes.
        double moneyGain = educationData.getLevelUpGetGold() * EduParameter.LevelUpAdGoldCF;
        educationData.upgradeLevel(); 
        educationData.outputAddGold(moneyGain, false, true);
        _getReward = true;
    }

    //==============================================================================
    private void reloadCostGemView()
    {
        // Unlike the ad button, this amount has no multiplier.
        double moneyGain = educationData.getLevelUpGetGold();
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
            // Granting and closing happen later in playAdResult, once the video reports its
            // result.
            EducationUI.EducationNode.Instance.playRewardedVideoAd(playAdResult);

            // 点击打点
            GameSDK.ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId,
                "ad_levelup_click" , EducationUI.EducationNode.Instance.mainData.currentEventData.id);
        }
    }

    //==============================================================================
    private void costGemEvent()
    {
        double moneyGain = educationData.getLevelUpGetGold();
        educationData.upgradeLevel();
        educationData.outputAddGold(moneyGain, false, true);
        // Only this access to EducationNode.Instance is checked for null.
        if (EducationUI.EducationNode.Instance != null)
        {
            EducationUI.EducationNode.Instance.playInterstitialAd();
        }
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
