/*
 * Declares window animation sizes, date-time format styles and their largest units, and animation
 * option bits.
 */
using UnityEngine;

public enum WindowAniType
{
    Normal,
    Small,
    Middle,
    Full,
}

public enum DateTimeFormatType : int
{
    Normal = 0,
    Space = 1,
    Colon = 2,
    Clock = 3,
}

public enum DateTimeFormatMaxUnit : int
{
    Auto = 0,
    Week = 1,
    Day = 2,
    Hour = 3,
    Minute = 4,
}

public enum AnimationOption
{
    None = 0,
    GuideUnlockSystem = 1 << 1,
    ChefUnlock = 1 << 2,
}
