/*
 * Popup from the "SpeedupUI" package that offers two ways to add remaining speed-up time: the
 * double button, which plays a rewarded video unless ads are removed, and the triple button, which
 * adds the time directly. OnInit wires both clicks and fills their titles from the ad and non-ad
 * durations, and each path calls speedupAddRemainTime and then closes the window.
 */
using CommonUI;
using GameLib;
using GameSDK;
using UnityEngine;

public class SpeedupWindow : PopupWindow<SpeedupUI.SpeedupMainNode>
{
    private BaseUISource _uiSource;

    public SpeedupWindow()
    {
        _uiSource = new BaseUISource(true, "SpeedupUI");
        AddUISource(_uiSource);
        PackageName = "SpeedupUI";
        ResourceName = "SpeedupMainNode";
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

        // With ads removed, both controllers switch to their other page and adBtnEvent grants the
        // time without a video.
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

    private void reloadAdBtnStatus(GameLib.NotificationCenter.NotificationMessage msg = null)
    {
        // Divides by 60 and truncates, so a duration of 450 gives 7.5, shown as 7 in the title.
        float duration = educationData.speedupConfig.ad.duration / 60f;
        mainNode.adapterNode.mainNode.doubleBtn.title = string.Format(Common.LocalizedStringForKey("{0}MIN BOOST!"), (int)duration);
    }

    private void playAdResult(bool rewarded)
    {
        // The title is refreshed whether or not the video paid out; only a rewarded result adds
        // time, with the same true flag as the ads-removed path, closes the window and logs the
        // view.
        reloadAdBtnStatus();

        if (rewarded)
        {
            educationData.speedupAddRemainTime(true);
            CloseBtnEvent();
            AdsManager.TrackingAds(EducationUI.EducationNode.Instance.mainData.currentEventData.id, "speedupprop");
        }
    }

    private void reloadCostGemView()
    {
        float duration = educationData.speedupConfig.notAd.duration / 60f;
        mainNode.adapterNode.mainNode.tripleBtn.title = string.Format(Common.LocalizedStringForKey("{0}MIN BOOST!"), (int)duration);
    }

    private void adBtnEvent()
    {
        if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
        {
            educationData.speedupAddRemainTime(true);
            CloseBtnEvent();
        }
        else
        {
            // Time is added later in playAdResult, and only if the video reports a reward; the
            // click is tracked now, whatever the outcome.
            EducationUI.EducationNode.Instance.playRewardedVideoAd(playAdResult);
            ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "ad_speedup_click", EducationUI.EducationNode.Instance.mainData.currentEventData.id);
        }
    }

    private void costGemEvent()
    {
        educationData.speedupAddRemainTime(false);
        CloseBtnEvent();
    }

    public override void CloseBtnEvent()
    {
        base.CloseBtnEvent();
    }
}
