// Stand-in for the ironSource ads SDK (IronSource, IronSourceEvents): shows nothing; a rewarded video is always ready and is reported watched to the end after watchSeconds of game time; each call is logged.
using System;
using UnityEngine;

/// <summary>
/// The SDK's agent (IronSource.Agent). After init a rewarded video is available; showing one raises
/// rewarded and closed once the video has "played", and the next video is ready.
/// </summary>
public class IronSource {
    private static IronSource _agent;

    /// <summary>
    /// Seconds a rewarded video "plays" before it reports rewarded; 0 reports at once (stand-in
    /// setting, for tests).
    /// </summary>
    public static float watchSeconds = 0.5f;

    private bool _initialized;
    private bool _showing;
    private float _elapsed;
    private string _placement;

    public static IronSource Agent {
        get {
            if (_agent == null) {
                _agent = new IronSource();
            }
            return _agent;
        }
    }

    public void init(string appKey) {
        if (_initialized) {
            return;
        }
        _initialized = true;
        Debug.Log("ads: init");
        IronSourceEvents.RaiseAvailabilityChanged(true);
    }

    public bool isRewardedVideoAvailable() {
        return _initialized && !_showing;
    }

    public void showRewardedVideo(string placementName) {
        if (!isRewardedVideoAvailable()) {
            Debug.Log("ads: no rewarded video to show");
            IronSourceEvents.RaiseShowFailed(new IronSourceError("No ads to show"));
            return;
        }
        _showing = true;
        _placement = placementName;
        _elapsed = 0;
        Debug.Log("ads: show rewarded video " + placementName);
        IronSourceEvents.RaiseAvailabilityChanged(false);
        if (watchSeconds <= 0) {
            Finish();
        } else {
            EngineLoop.onUpdate += Tick;
        }
    }

    private void Tick() {
        _elapsed += Time.deltaTime;
        if (_elapsed >= watchSeconds) {
            EngineLoop.onUpdate -= Tick;
            Finish();
        }
    }

    private void Finish() {
        _showing = false;
        Debug.Log("ads: rewarded video watched " + _placement);
        IronSourceEvents.RaiseRewarded(new IronSourcePlacement(_placement));
        IronSourceEvents.RaiseClosed();
        IronSourceEvents.RaiseAvailabilityChanged(true);
    }
}

/// <summary>The SDK's rewarded video callbacks.</summary>
public static class IronSourceEvents {
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void RaiseAvailabilityChanged(bool available) {
        onRewardedVideoAvailabilityChangedEvent?.Invoke(available);
    }

    internal static void RaiseRewarded(IronSourcePlacement placement) {
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
    }

    internal static void RaiseClosed() {
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void RaiseShowFailed(IronSourceError error) {
        onRewardedVideoAdShowFailedEvent?.Invoke(error);
    }
}

public class IronSourcePlacement {
    private readonly string _placementName;

    public IronSourcePlacement(string placementName) {
        _placementName = placementName;
    }

    public string getPlacementName() {
        return _placementName;
    }
}

public class IronSourceError {
    private readonly string _description;

    public IronSourceError(string description) {
        _description = description;
    }

    public string getDescription() {
        return _description;
    }
}
