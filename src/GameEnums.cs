/// <summary>
/// Declares the game's shared enums, covering audio channels, save targets, game, guide and skill
/// stages, popup options, server error codes and avatar update steps.
/// </summary>
public enum AudioChannelType
{
    Default,
    Music,
    Ambience
}

/// <summary>
/// Numbering starts at 1, so default(DataSaveType), which is 0, matches no member.
/// </summary>
public enum DataSaveType
{
    DB = 1,
    PlayerPref = 2
}

public enum FishLocusStatus
{
    None,
    Stay,
    Resume,
    ResumeStay,
    Cut
}

public enum GameStatus
{
    None,
    Prepare,
    Start,
    Progress,
    Stop,
    Over
}

public enum GesturesType
{
    Left,
    Right,
    Top,
    Down,
    LeftOblique
}

public enum GlobalControlType
{
    User,
    Animation,
    Guide,
    Loading,
    Battle
}

/// <summary>
/// Also starts at 1, so an unassigned field holds 0, which is not a named scene type.
/// </summary>
public enum GlobalSceneType
{
    SceneTypeEdu = 1,
    SceneTypeBattle = 2,
    SceneTypeGameOver = 3
}

public enum GuideNodeLayerTouchStatus
{
    Normal,
    Block
}

public enum GuideStepStatus
{
    None,
    Start,
    Prepare,
    Process,
    Complete
}

public enum NPCGuideStepStatus
{
    None,
    ShowInPrepare,
    ShowIn,
    ShowTextPrepare,
    ShowText,
    ShowTextEnd,
    ShowOutPrepare,
    ShowOut,
    End
}

public enum NTPMangerStep
{
    StepNone,
    StepCheckTime
}

public enum OfflineAniStatus
{
    None,
    Start,
    End
}

/// <summary>
/// Each option after None is a distinct power of two, so options can be joined with |; for example
/// Interstitial | RateShow gives 16 + 65536 = 65552. The enum has no Flags attribute, so ToString
/// on such a combined value prints the number rather than the names.
/// </summary>
public enum PopupNodeOption
{
    None = 0,
    NotificationLink = 2,
    URLScheme = 4,
    OfflineRewardNode = 8,
    Interstitial = 16,
    InterstitialProp = 32,
    EventShowReward = 64,
    EventInsertReward = 128,
    BackEventNode = 256,
    ShowChefNode = 512,
    EventUnlockNode = 1024,
    BuyChefShowNode = 2048,
    VIPResourceGet = 4096,
    EventResourceGet = 8192,
    BoostShow = 16384,
    InterstitialTurntable = 32768,
    RateShow = 65536,
    IAPTransaction = 131072
}

/// <summary>
/// Every value is explicit, so the order of declaration does not affect the numbers, as with 1207
/// appearing before 1206.
/// </summary>
public enum ServerErrorCode
{
    NO_ERROR = 0,
    MESSAGE_DECODE_FAIL = -1,
    OBJECT_NOT_ENOUGH = -2,
    REQUEST_OVERTIME = -3,
    REQUEST_CLEAN_ONRELOAD = 4,
    ERROR_APP_VERSION = -1001,
    SERVER_MAINTENANCE = -1002,
    SOCKET_TOKEN_WRONG = -1003,
    RESET_USER_SOCKET_CONNECTION = -1004,
    ILLEGAL_NAME = -1005,
    GOLD_NOT_ENOUGH = 1201,
    GEM_NOT_ENOUGH = 1202,
    PLATE_IS_FULL = 1203,
    LACK_OF_WAITER = 1204,
    ADS_NOT_PLAY = 1205,
    GOLD_NOT_ENOUGH_TIPS_MENU = 1207,
    TURNTABLE_COUNT_NOT_ENOUGH = 1206
}

public enum SimpleAlertWindowType
{
    OnlyOkBtn,
    ConfirmBtn,
    NoBtn
}

public enum SkeletonPartGroupStatus
{
    None,
    Prepare,
    Stay,
    Over
}

public enum SkillState
{
    None,
    ToAdd,
    Stay,
    UpdateRemove,
    ToRemove,
    Remove
}

public enum UnlockConditionType
{
    FoodId,
    Level,
    LevelAndExp
}

public enum UnlockSystemType
{
    System,
    Parent
}

public enum UpdateUserAvatarStep
{
    None,
    CheckPlatformUserPictureStep,
    DoPlatformDownUserPictureStep,
    CheckUserPictureUploadStep,
    DoUserPictureUploadStep,
    CheckCanUpdateAvatarStep,
    DoUpdateAvatarStep,
    LoadUserPictureStep,
    RetryLoadUserPictureStep,
    HanderCompleteStep
}
