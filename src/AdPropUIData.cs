/// <summary>
/// Runs a timed state machine that decides when one ad prop appears and disappears, advanced by
/// updateAdProp with frame deltas. startAdProp sets the config and enters Check, which waits one
/// second and then moves to Prepare; for AddGold it waits until mainData has an unlocked buoy.
/// Prepare waits for NTPManger time to reach a target, after which the prop stays for stayTime and
/// then goes to Over, which leads back to Prepare. The status setter restarts the timer, sets each
/// state's delay and raises the appear and disappear events.
/// </summary>
public class AdPropUIData {
    public EducationData mainData { get; private set; }
    
    /// <summary>
    /// Seconds spent in the current state; every status change sets it back to zero.
    /// </summary>
    float _currentAdPropDelay;
    float _adPropDelay;
    /// <summary>
    /// Absolute NTPManger.doubleTime that Prepare must reach before the prop appears.
    /// </summary>
    double _adPropTargetTime;
    int _adPropIndex;

    /// <summary>
    /// Only testAdProp sets this, and it is never cleared here.
    /// </summary>
    bool _adPropTest;

    AdPropConfig _currentAdPropConfig;
    public AdPropConfig adPropConfig {
        get { return _currentAdPropConfig; }
    }

    AdPropUIStatus _adPropStatus;

    AdPropUIStatus adPropStatus {
        get { return _adPropStatus; }
        // Every assignment restarts the timer, even when the status does not change.
        set {
            var last = _adPropStatus;
            _adPropStatus = value;
            _currentAdPropDelay = 0;
            if (_adPropStatus == AdPropUIStatus.Check) {
                _adPropDelay = 1;
            } else if (_adPropStatus == AdPropUIStatus.Prepare) {
                _adPropDelay = 1;
                // Example: interval 30 at time 1000 gives a target of 1030, and the one-second
                // delay sets how often the time is checked.
                _adPropTargetTime = NTPManger.Instance.doubleTime + (_adPropTest ? 4 : _currentAdPropConfig.interval);
            } else if (_adPropStatus == AdPropUIStatus.StayPrepare) {
                // Stay is assigned before the event is raised, so handlers already see the Stay
                // status and a full stay delay. A handler must be attached at this point, because
                // the event is invoked directly.
                adPropStatus = AdPropUIStatus.Stay;
                prepareAppearAdProp(_currentAdPropConfig);
            } else if (_adPropStatus == AdPropUIStatus.Stay) {
                _adPropDelay = _currentAdPropConfig.stayTime;
            } else if(_adPropStatus == AdPropUIStatus.Over) {
                // With a zero delay, the next updateAdProp goes straight back to Prepare and
                // starts a new interval.
                _adPropDelay = 0;
                // The disappear event fires only if the prop was showing.
                if (last == AdPropUIStatus.Stay) {
                    disappearAdPropEvent(_currentAdPropConfig);
                } 
            }
        }
    }

    public event OnPrepareAppearAdProp prepareAppearAdProp;
    public event OnDisappearAdPropUIData disappearAdPropEvent;

    public float gourmetStayDelay {
        get {
            if (_adPropStatus == AdPropUIStatus.Stay)
                return _adPropDelay - _currentAdPropDelay;
            return 0;
        }
    }

    public float stayDelayValue {
        get {
            float value = gourmetStayDelay;
            if (value < 0) {
                value = 0;
            }
            // Percentage of the stay still left: 3 seconds of 10 gives 30.
            return value / _adPropDelay * 100;
        }
    }

    public void startAdProp(AdPropConfig config,EducationData mainData) {
        this.mainData = mainData;
        _currentAdPropConfig = config;
        adPropStatus = AdPropUIStatus.Check;
    }

    public void updateAdProp(float dt) {
        _currentAdPropDelay += dt;
        if (_adPropStatus == AdPropUIStatus.Check) { 
            if (_currentAdPropDelay >= _adPropDelay) {
                // In both branches the timer restarts, so Check polls once a second until a buoy
                // is unlocked.
                if (_currentAdPropConfig.id == AdPropConfig.AddGold) {
                    //增加金币只在有浮标解锁后才会出现
                    if (mainData.unlockBuoyDatas.Count > 0) {
                        adPropStatus = AdPropUIStatus.Prepare;
                    }
                    _currentAdPropDelay = 0f;
                } else {
                    adPropStatus = AdPropUIStatus.Prepare;
                }
            }
        } else if (_adPropStatus == AdPropUIStatus.Prepare) {
            if (_currentAdPropDelay >= _adPropDelay) {
                if (NTPManger.Instance.doubleTime >= _adPropTargetTime) {
                    adPropStatus = AdPropUIStatus.StayPrepare;
                } else {
                    // Until the target time arrives, the time check repeats once a second.
                    _currentAdPropDelay = 0f;
                }
            }
        } else if (_adPropStatus == AdPropUIStatus.Stay) {
            if (_currentAdPropDelay >= _adPropDelay) {
                adPropStatus = AdPropUIStatus.Over;
            }
        } else if (_adPropStatus == AdPropUIStatus.Over) {
            if (_currentAdPropDelay >= _adPropDelay) {
                adPropStatus = AdPropUIStatus.Prepare;
            }
        }
    }

    public void setAdPropOverStatus() {
        // Ends a prop that is showing. In any other state it does nothing, so no extra disappear
        // event fires.
        if (_adPropStatus == AdPropUIStatus.StayPrepare || _adPropStatus == AdPropUIStatus.Stay) {
            adPropStatus = AdPropUIStatus.Over;
        }
    }

    public void testAdProp() {
        // Moves an ongoing Prepare wait to 4 seconds from now, and later Prepare waits also use 4
        // instead of interval.
        _adPropTest = true;
        if (_adPropStatus == AdPropUIStatus.Prepare) {
            _adPropTargetTime = NTPManger.Instance.doubleTime + 4;
        }
    }
}
