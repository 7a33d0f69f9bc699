using UnityEngine;

/// <summary>
/// A timed boost on a resource: the output boost (TypeOutput) or the sheep speedup (TypeSpeedup).
/// It runs until expireTime, in NTPManger seconds; while it runs its multiple counts, after that
/// multiple reads 1.
/// </summary>
public class ResourceMultipleData
{
    public const int TypeOutput = 1;
    public const int TypeSpeedup = 2;

    /// <summary>
    /// Raised when a boost starts or is extended, and by updateRemainTimeEvent.
    /// </summary>
    public event OnExpireChange onExpireChange;
    /// <summary>
    /// Raised once when a running boost ends.
    /// </summary>
    public event OnExpireOver onExpireOver;

    /// <summary>
    /// TypeOutput or TypeSpeedup.
    /// </summary>
    public int type;
    /// <summary>
    /// The data module that saves this boost, e.g. "adProp".
    /// </summary>
    public string module;

    float _multiple = 1;
    bool _running = false;

    /// <summary>
    /// The stored value is kept while the boost is off, so a multiple set just before
    /// addRemainTime is the one the boost uses.
    /// </summary>
    public float multiple
    {
        get
        {
            return isExpired ? 1 : _multiple;
        }
        set
        {
            _multiple = value;
        }
    }

    /// <summary>
    /// NTPManger time in seconds at which the boost ends; 0 or a past time means none.
    /// </summary>
    public int expireTime { get; private set; }

    /// <summary>
    /// Seconds left, counted down by update each frame and set again from the clock by
    /// setExpireTime (e.g. on regaining focus, when frames have not run).
    /// </summary>
    public float remainTime { get; private set; }

    public bool isExpired
    {
        get
        {
            return remainTime <= 0;
        }
    }

    /// <summary>
    /// A running boost is extended by time; otherwise a new one starts now. For example, 60 s left
    /// plus 300 gives 360 s; an ended boost plus 300 ends 300 s from now.
    /// </summary>
    public void addRemainTime(float time)
    {
        if (isExpired)
        {
            expireTime = NTPManger.Instance.time + (int)time;
            remainTime = time;
        }
        else
        {
            expireTime += (int)time;
            remainTime += time;
        }
        _running = remainTime > 0;

        if (onExpireChange != null)
            onExpireChange(this);
    }

    /// <summary>
    /// Sets the end time and takes the seconds left from the clock. A boost that was running and
    /// is now past its end raises onExpireOver on the next update.
    /// </summary>
    public void setExpireTime(double time)
    {
        expireTime = (int)time;
        remainTime = Mathf.Max(expireTime - NTPManger.Instance.time, 0);
        if (remainTime > 0)
        {
            _running = true;
        }
    }

    public void update(float dt)
    {
        if (!_running)
        {
            return;
        }
        remainTime -= dt;
        if (remainTime > 0)
        {
            return;
        }
        remainTime = 0;
        _running = false;

        if (onExpireOver != null)
            onExpireOver(this);
    }

    /// <summary>
    /// Tells the listeners the current state, running or not, so the views match it (at start).
    /// </summary>
    public void updateRemainTimeEvent()
    {
        if (onExpireChange != null)
            onExpireChange(this);
    }

    /// <summary>
    /// After moving to another area the boost goes on: the time left is taken again from the
    /// clock and the listeners are told.
    /// </summary>
    public void rebirthUpdateResourceStatus()
    {
        setExpireTime(expireTime);
        updateRemainTimeEvent();
    }
}
