/*
 * Declares the stages an ad prop's UI moves through and the possible outcomes of playing an ad.
 */
using ClockStone;
using UnityEngine;

public enum AdPropUIStatus
{
    None,
    Check,
    Prepare,
    StayPrepare,
    Stay,
    Over,
}

public enum AdsPlayStatus
{
    None,
    Show,
    Rejected,
    Rewarded,
}
