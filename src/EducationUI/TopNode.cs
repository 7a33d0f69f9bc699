/*
 * Runs the top bar's three ad-prop widgets (output boost, speedup, add gold). Each widget's
 * ...ShowView method sets a flag, adds or removes a per-frame Timers callback, then calls that
 * callback once so the widget updates without waiting a frame. Gold gains are queued through
 * playDropGoldAni, merged by NTP time, and released every 0.1 s by updateShowAni as flying labels;
 * the gold is credited when each label lands. start must run before these paths, because it sets
 * mainData and creates both drop lists. On Dispose, onGObjectDestroy removes the timers, the
 * controller listener and the ad-result subscription.
 */
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using EducationUI;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
    public partial class TopNode : GComponent
    {
        /// <summary>
        /// The per-frame callbacks read these flags to pick their refresh or hide branch.
        /// </summary>
        private bool outputShow = false;
        private bool speedupShow = false;
        private bool speedupingShow = false;
        private bool addGoldShow = false;
        /// <summary>
        /// updateShowAni adds frame time to _currentDelay and releases one queued drop each time it
        /// reaches _delay seconds.
        /// </summary>
        private float _delay = 0.1f;
        private float _currentDelay = 0f;
        /// <summary>
        /// Incremented once per flying label and used to rotate through the three tempXY spawn
        /// markers.
        /// </summary>
        private int _dropGoldIndex = 0;
        /// <summary>
        /// _dropList holds drops waiting to fly. _endDropList holds released entries that
        /// playDropGoldAni reuses instead of allocating new ones.
        /// </summary>
        List<TopDropData> _dropList;
        List<TopDropData> _endDropList;
        EducationData mainData;

        /// <summary>
        /// true selects status page 1 and starts the per-frame countdown refresh; false stops it
        /// and returns to page 0. Visibility is then recomputed from ad availability and boost
        /// expiry.
        /// </summary>
        public void outputShowView(bool show)
        {
            outputShow = show;
            if (show == true)
            {
                Timers.inst.AddUpdate(outputAdPropShow);
                outputPropNode.status.selectedIndex = 1;
            }
            else
            {
                Timers.inst.Remove(outputAdPropShow);
                outputPropNode.status.selectedIndex = 0;
            }
            outputAdPropShow();
            updateOutputPropNodeView();
        }

        void outputAdPropShow(object param = null)
        {
            if (outputShow == true)
            {
                // Reads the remaining time through EducationNode.Instance.mainData, not through
                // the mainData field set in start.
                string strStamp = DateTimeFormatter.ClockMinute.GetFormatString((int)EducationNode.Instance.mainData.multipleOutputData.remainTime);
                outputPropNode.timeLabel.text = strStamp;
                outputPropNode.InvalidateBatchingState();
            }
            else
            {
                outputPropNode.status.selectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns without doing anything while a speedup is still running, so the idle progress
        /// display never replaces an active speedup countdown.
        /// </summary>
        public void speedupShowView(bool show)
        {
            if (mainData.multipleSpeedupData.isExpired == false)
            {
                return;
            }
            speedupShow = show;
            if (show == true)
            {
                Timers.inst.AddUpdate(speedupPropShow);
                speedupPropNode.status.selectedIndex = 0;
            }
            else
            {
                Timers.inst.Remove(speedupPropShow);
            }
            speedupPropShow();
        }

        void speedupPropShow(object param = null)
        {
            if (speedupShow == true)
            {
                // The bar follows stayDelayValue on every frame while the idle speedup prop is
                // shown.
                speedupPropNode.barNode.value = (double)mainData.speedupUIData.stayDelayValue;
                speedupPropNode.visible = true;
                speedupPropNode.InvalidateBatchingState();
            }
            else
            {
                speedupPropNode.visible = false;
                speedupPropNode.InvalidateBatchingState();
            }
        }

        /// <summary>
        /// Visibility is first set from expiry and then overwritten by show. Showing also removes
        /// speedupPropShow, so the idle callback (which writes stayDelayValue) and this one (which
        /// writes 100) never both drive barNode.value.
        /// </summary>
        public void speedupingShowView(bool show)
        {
            updateSpeedupPropNodeView();
            speedupingShow = show;
            if (show == true)
            {
                speedupPropNode.visible = true;
                Timers.inst.AddUpdate(speedupingAdPropShow);
                Timers.inst.Remove(speedupPropShow);
                speedupPropNode.status.selectedIndex = 1;
            }
            else
            {
                speedupPropNode.visible = false;
                Timers.inst.Remove(speedupingAdPropShow);
            }
            speedupingAdPropShow();
        }

        void speedupingAdPropShow(object param = null)
        {
            if (speedupingShow == true)
            {
                string strStamp = DateTimeFormatter.ClockMinute.GetFormatString((int)EducationNode.Instance.mainData.multipleSpeedupData.remainTime);
                // During an active speedup the bar stays full and only the countdown label
                // changes.
                speedupPropNode.barNode.value = 100;
                speedupPropNode.timeLabel.text = strStamp;
                speedupPropNode.InvalidateBatchingState();
            }
            else
            {
                speedupPropNode.InvalidateBatchingState();
            }
        }

        /// <summary>
        /// Sets the button's visibility directly and starts or stops the per-frame check that
        /// schedules the prop's end.
        /// </summary>
        public void AddGoldAdPropShow(bool show)
        {
            addGoldShow = show;
            addGoldBtn.visible = show;
            if (show == true)
            {
                Timers.inst.AddUpdate(addGoldPropShow);
            }
            else
            {
                Timers.inst.Remove(addGoldPropShow);
            }
            addGoldPropShow();
        }

        void addGoldPropShow(object param = null)
        {
            if (addGoldShow == true)
            {
                // Once gourmetStayDelay drops below zero, a one-shot timer ends the prop 2 seconds
                // later; it is added once, so the next ticks do not restart its delay.
                float time = mainData.addGoldUIData.gourmetStayDelay;
                if (time < 0 && !Timers.inst.Exists(addGoldLeaveAni))
                {
                    Timers.inst.Add(2, 1, addGoldLeaveAni);
                }
            }
            else
            {
                addGoldBtn.visible = false;
            }
        }

        /// <summary>
        /// Runs once, two seconds after gourmetStayDelay goes negative. It is also removed on
        /// destroy, so it cannot fire after this node is disposed.
        /// </summary>
        void addGoldLeaveAni(object param = null)
        {
            mainData.addGoldUIData.setAdPropOverStatus();
        }

        /// <summary>
        /// awake runs after base construction has bound the child fields it uses.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        /// <summary>
        /// Unhooks timers and events before the base dispose tears down the children.
        /// </summary>
        public override void Dispose()
        {
            onGObjectDestroy();
            base.Dispose();
        }

    }

/// <summary>
/// One queued gold drop: the gold summed for one NTP time value, and that time value.
/// </summary>
public class TopDropData
{
    public double gold;
    public int time;
}

public partial class TopNode : GComponent
{
    /// <summary>
    /// The AdsManager singleton holds this handler until onGObjectDestroy unsubscribes it, which
    /// keeps this node reachable until then.
    /// </summary>
    void awake()
    {
        speedupPropNode.status.selectedIndex = 0;
        SingletonData<AdsManager>.Instance.requestAdResultEvent += requestRewardAdResult;
    }



    /// <summary>
    /// Creating fresh lists throws away any drops queued before, and the per-frame drop pump starts
    /// here.
    /// </summary>
    public void start(EducationData mainData)
    {
        this.mainData = mainData;
        this._dropList = new List<TopDropData>();
        this._endDropList = new List<TopDropData>();
        Timers.inst.AddUpdate(updateShowAni);
        levelUpStatus.onChanged.Add(levelUpStatusChangedEvent);
        outputPropNode.onClick.Add(adBtnEvent);
        speedupPropNode.onClick.Add(speedupBtnEvent);
        addGoldBtn.onClick.Add(addGoldBtnEvent);
        updateOutputPropNodeView();
        updateSpeedupPropNodeView();
        // Converts seconds to minutes for the title, e.g. a duration of 300 shows 5 and 90 shows
        // 1.5.
        float time = (int)this.mainData.outputConfig.ad.duration / 60f;
        outputPropNode.titleLabel1.text = string.Format(Common.LocalizedStringForKey("{0}MIN BOOST!"), time);
        // The multiplier is cast to int, so any fractional part is dropped from the title.
        outputPropNode.titleLabel2.text = string.Format(Common.LocalizedStringForKey("X{0} INCOME"), (int)this.mainData.outputConfig.ad.extra);

        // Hides the ad icon when ads are removed, which matches adBtnEvent granting the boost
        // without a video.
        if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
        {
            outputPropNode.iconNode.visible = false;
        }
        else
        {
            outputPropNode.iconNode.visible = true;
        }
    }


    void onGObjectDestroy()
    {
        Timers.inst.Remove(outputAdPropShow);
        Timers.inst.Remove(updateShowAni);
        Timers.inst.Remove(speedupPropShow);
        Timers.inst.Remove(speedupingAdPropShow);
        Timers.inst.Remove(addGoldPropShow);
        Timers.inst.Remove(addGoldLeaveAni);
        levelUpStatus.onChanged.Remove(levelUpStatusChangedEvent);
        SingletonData<AdsManager>.Instance.requestAdResultEvent -= requestRewardAdResult;
    }
}




public partial class TopNode : GComponent
{
    /// <summary>
    /// Only a rewarded result extends the output boost and sends the tracking event; a skipped or
    /// failed video changes nothing.
    /// </summary>
    void playAdResult(bool rewarded)
    {
        if (rewarded == true)
        {
            mainData.outputAddRemainTime(true);
            AdsManager.TrackingAds(mainData.currentEventData.id, "outputprop");
        }
    }

    /// <summary>
    /// Clicks while the boost is active are ignored. With ads removed the boost is granted at once.
    /// Otherwise a rewarded video plays and playAdResult decides the outcome.
    /// </summary>
    void adBtnEvent()
    {
        if (mainData.multipleOutputData.isExpired == false)
        {
            return;
        }
        if (DataHandler<ShopDataHandler>.Instance.adsRemoved == true)
        {
            mainData.outputAddRemainTime(true);
            return;
        }
        EducationNode.Instance.playRewardedVideoAd(playAdResult);
        GameSDK.ChannelManager.Instance.TrackingClickButton(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, "ad_outputprop_click", EducationNode.Instance.mainData.currentEventData.id);
    }

    /// <summary>
    /// Only rewarded-video results matter here, because the output prop's visibility depends on
    /// HasRewardedVideoAd.
    /// </summary>
    void requestRewardAdResult(AdsType type, bool result)
    {
        switch (type)
        {
            case AdsType.RewardVideo:
                updateOutputPropNodeView();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hidden only when no rewarded video is available and no boost is running. An active boost
    /// stays visible even without an ad.
    /// </summary>
    void updateOutputPropNodeView()
    {
        if (SingletonData<AdsManager>.Instance.HasRewardedVideoAd == false && mainData.multipleOutputData.isExpired == true)
        {
            outputPropNode.visible = false;
        }
        else
        {
            outputPropNode.visible = true;
        }
    }

    void updateSpeedupPropNodeView()
    {
        if (mainData.multipleSpeedupData.isExpired == true)
        {
            speedupPropNode.visible = false;
        }
        else
        {
            speedupPropNode.visible = true;
        }
    }

    /// <summary>
    /// Releases at most one drop per frame. At 60 fps (about 0.0167 s a frame), the 0.1 s threshold
    /// is crossed roughly every sixth frame. Resetting to 0 discards any overshoot.
    /// </summary>
    void updateShowAni(object param = null)
    {
        if (_dropList.Count == 0)
        {
            return;
        }
        _currentDelay += Time.deltaTime;
        if (_currentDelay >= _delay)
        {
            _currentDelay = 0;
            TopDropData data = _dropList[0];
            playGoldViewAni(data.gold);
            // The released entry is kept in _endDropList so later drops can reuse it.
            _dropList.Remove(data);
            _endDropList.Add(data);
        }
    }

    /// <summary>
    /// Takes a pooled label, fades it in (0.2 s), holds it (0.1 s) and fades it out (0.2 s) while
    /// it moves for 0.5 s to the gold counter. When the move ends, the label goes back to the pool
    /// and the gold is added to the UI total.
    /// </summary>
    void playGoldViewAni(double gold)
    {
        _dropGoldIndex++;
        GoldDropNode node = mainData.mainNode.popGoldDropNode();
        AddChild(node);
        // The index is incremented first, so the first drop uses tempXY2, then tempXY3, then
        // tempXY1, and the cycle repeats.
        int index = (_dropGoldIndex) % 3 + 1;
        GObject tempXY = GetChild("tempXY" + index);
        node.xy = tempXY.xy;
        node.alpha = 0;
        node.countLabel.text = "+" + gold.toMPString();
        // The target is the gold label's position plus half its size.
        Vector2 endXY = goldCountLabel.xy + goldCountLabel.size * 0.5f;
        Sequence sequence1 = node.CreateSequence();
        sequence1.Append(node.DoTweenFade(1, 0.2f));
        sequence1.AppendInterval(0.1f);
        sequence1.Append(node.DoTweenFade(0, 0.2f));
        Sequence sequence2 = node.CreateSequence();
        sequence2.Append(node.DoTweenMove(endXY, 0.5f));
        sequence2.OnComplete(() =>
        {
            node.RemoveFromParent();
            mainData.mainNode.pushGoldDropNode(node);
            mainData.addUIGold(gold);
        });
    }

    /// <summary>
    /// Calls with the same NTP time are merged into one pending entry; e.g. calls with 5, 7 and 3
    /// in the same time value queue a single drop of 15. A new time value reuses the oldest
    /// recycled entry if there is one, and otherwise allocates.
    /// </summary>
    public void playDropGoldAni(double gold)
    {
        int time = NTPManger.Instance.time;
        TopDropData data = _dropList.Find((obj) =>
        {
            if (time == obj.time)
            {
                return true;
            }
            return false;
        });
        if (data == null && _endDropList.Count == 0)
        {
            data = new TopDropData();
            data.gold = gold;
            data.time = time;
            _dropList.Add(data);
        }
        else if (data == null)
        {
            data = _endDropList[0];
            _endDropList.Remove(data);
            data.gold = gold;
            data.time = time;
            _dropList.Add(data);
        }
        else
        {
            data.gold = data.gold + gold;
        }
    }
}


public partial class TopNode : GComponent
{
    public void playLevelUpAni(bool canLevelUp)
    {
        // The transition is started by levelUpStatusChangedEvent when the controller reports a
        // change to index 1, not by this method.
        levelUpStatus.selectedIndex = (canLevelUp == true) ? (1) : (0);
    }

    void levelUpStatusChangedEvent()
    {
        if (levelUpStatus.selectedIndex == 1)
        {
            levelUpAni.Play();
        }
    }
}



public partial class TopNode : GComponent
{
    /// <summary>
    /// Does nothing while a speedup is active. Otherwise it stops the idle progress refresh before
    /// the speedup window opens.
    /// </summary>
    void speedupBtnEvent()
    {
        if (mainData.multipleSpeedupData.isExpired == false)
        {
            return;
        }
        Timers.inst.Remove(speedupPropShow);
        SpeedupWindow window = new SpeedupWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

    /// <summary>
    /// Only the button is hidden; addGoldShow and its per-frame check stay as they were.
    /// </summary>
    void addGoldBtnEvent()
    {
        addGoldBtn.visible = false;
        AddGoldWindow window = new AddGoldWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }
}
}
