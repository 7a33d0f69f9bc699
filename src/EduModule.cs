/// <summary>
/// String keys that name the program's parts, from user and resource data to the shop, events,
/// fish, buoy and ad prop systems.
/// </summary>
public class EduModule
{
    /// <summary>
    /// 用户信息部分
    /// </summary>
    public const string User = "user";

    /// <summary>
    /// 解锁系统部分
    /// </summary>
    public const string UnlockSystem = "unlockSystem";

    /// <summary>
    /// 资源系统部分
    /// </summary>
    public const string Resource = "resource";

    /// <summary>
    /// 菜盘系统部分
    /// </summary>
    public const string Plate = "plate";

    /// <summary>
    /// Food has no summary of its own, unlike the keys around it.
    /// </summary>
    public const string Food = "food";

    /// <summary>
    /// 新手指引部分
    /// </summary>
    public const string Guide = "guide";

    /// <summary>
    /// 加速系统部分
    /// </summary>
    public const string Speedup = "speedup";

    /// <summary>
    /// 离线系统部分
    /// </summary>
    public const string Offline = "offline";

    /// <summary>
    /// 厨师系统部分
    /// </summary>
    public const string Chef = "chef";

    /// <summary>
    /// From here on the keys have no documentation; each value is the constant's name in lower
    /// camel case.
    /// </summary>
    public const string Shop = "shop";
    public const string Subscription = "subscription";
    public const string Gourmet = "gourmet";
    public const string FacebookAddition = "facebookAddition";
    public const string Event = "event";
    public const string Collect = "collect";
    public const string Newspaper = "newspaper";
    public const string Ads = "ads";
    public const string Stat = "stat";
    public const string TimeProp = "timeProp";
    public const string Turntable = "turntable";
    public const string PiggyBank = "piggyBank";
    public const string Stage = "stage";
    public const string Fish = "fish";
    public const string Buoy = "buoy";
    /// <summary>
    /// Matches the "adProp" part name used for the ad prop settings.
    /// </summary>
    public const string AdProp = "adProp";
}
