/*
 * Declares menu cell kinds, plus the request states and kinds of ads.
 */
namespace EducationUI {
    public enum MenuCellNodeType
    {
        None,
        ChangeScene,
        FishSpeed,
        FishOutput,
        Buoy,
        RemoveAd
    }
}

public enum AdsStatus
{
    None,
    Init,
    Request,
    Success,
    Failed,
    Timeout
}

public enum AdsType
{
    RewardVideo,
    InterstitialAd
}
