using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Rewarded videos through the ads SDK. A show asked for while no video is loaded waits up to
/// RequestTimeout seconds for one, then gives up with requestAdTimeoutEvent.
/// </summary>
public class AdsManager : SingletonData<AdsManager>
{
    public const string AppKey = "idle-game-ads";
    public const string RewardedPlacement = "DefaultRewardedVideo";
    public const float RequestTimeout = 5f;

    private Action<bool> _rewardedCallback;
    private bool _rewarded;

    /// <summary>
    /// Request while waiting for a video, Success once one is shown, else how the last one ended.
    /// </summary>
    private AdsStatus _rewardedStatus = AdsStatus.None;

    /// <summary>
    /// Raised when the SDK reports whether a video of the type is loaded.
    /// </summary>
    public event Action<AdsType, bool> requestAdResultEvent;

    /// <summary>
    /// Raised when a show waited RequestTimeout seconds without a video loading.
    /// </summary>
    public event Action<AdsType> requestAdTimeoutEvent;

    public AdsManager()
    {
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewarded;
        IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosed;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoAdShowFailed;
        _rewardedStatus = AdsStatus.Init;
        IronSource.Agent.init(AppKey);
    }

    public bool HasRewardedVideoAd
    {
        get { return IronSource.Agent.isRewardedVideoAvailable(); }
    }

    /// <summary>
    /// Shows a rewarded video; resultCallback gets whether it was watched to the end. False when a
    /// video is already being shown or waited for (the callback is then not called).
    /// </summary>
    public bool ShowRewardedVideoAd(Action<bool> resultCallback)
    {
        if (_rewardedCallback != null)
        {
            return false;
        }

        _rewardedCallback = resultCallback ?? delegate { };
        _rewarded = false;
        if (HasRewardedVideoAd)
        {
            _rewardedStatus = AdsStatus.Success;
            IronSource.Agent.showRewardedVideo(RewardedPlacement);
        }
        else
        {
            _rewardedStatus = AdsStatus.Request;
            CoroutineUtils.Instance.StartCoroutine(CorWaitRewardedVideo());
        }
        return true;
    }

    /// <summary>
    /// Reports a watched rewarded video for the reward of adScene in the event eventId.
    /// </summary>
    public static void TrackingAds(int eventId, string adScene)
    {
        GameSDK.ChannelManager.Instance.TrackingAdViewEvent(eventId, adScene);
    }

    private IEnumerator CorWaitRewardedVideo()
    {
        float waited = 0;
        while (!HasRewardedVideoAd && waited < RequestTimeout)
        {
            yield return null;
            waited += Time.unscaledDeltaTime;
        }

        if (_rewardedStatus != AdsStatus.Request)
        {
            yield break;
        }

        if (HasRewardedVideoAd)
        {
            _rewardedStatus = AdsStatus.Success;
            IronSource.Agent.showRewardedVideo(RewardedPlacement);
        }
        else
        {
            _rewardedStatus = AdsStatus.Timeout;
            Debug.Log("AdsManager rewarded video request timed out");
            if (requestAdTimeoutEvent != null)
            {
                requestAdTimeoutEvent(AdsType.RewardVideo);
            }
            FinishRewardedVideo(false);
        }
    }

    private void OnRewardedVideoAvailabilityChanged(bool available)
    {
        if (requestAdResultEvent != null)
        {
            requestAdResultEvent(AdsType.RewardVideo, available);
        }
    }

    private void OnRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        Debug.Log("AdsManager rewarded " + placement.getPlacementName());
        _rewarded = true;
    }

    private void OnRewardedVideoAdClosed()
    {
        FinishRewardedVideo(_rewarded);
    }

    private void OnRewardedVideoAdShowFailed(IronSourceError error)
    {
        Debug.Log("AdsManager rewarded video failed " + error.getDescription());
        _rewardedStatus = AdsStatus.Failed;
        FinishRewardedVideo(false);
    }

    private void FinishRewardedVideo(bool rewarded)
    {
        Action<bool> callback = _rewardedCallback;
        _rewardedCallback = null;
        _rewarded = false;
        if (callback != null)
        {
            callback(rewarded);
        }
    }
}
