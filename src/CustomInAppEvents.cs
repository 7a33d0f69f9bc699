using UnityEngine;

/// <summary>
/// Analytics event names, parameter keys and values; changing a string splits reports between old
/// and new names.
/// </summary>
public class CustomInAppEvents
{
  
    // IOS 测试打包
    // Event 表示事件上报的事件名称，XXX 表示您在 AdSet 设置页配置的自定义字段
    // Param 表示事件的参数 Key 值，AF_XXX 参数变量是 AppsFlyer 预设的枚举字段，XXX 表示您自己自定义的参数 Key 值（声明你在 IN-APP EVENTS 页面的上报参数）
    // Message 表示事件上报的参数值

    // Android 測試打包
    // Event	事件名稱
    // Param	參數名稱 (key值)
    // Message	訊息

    
    public const string CLICK_BUTTON = "af_click_button"; //点击按钮 click_button
    public const string ALIVE_TIME = "af_alive_time"; //存活时间 alive_time
    public const string EVENT_LEVEL_ACHIEVED = "af_event_level_achieved"; //活动等级达成 event_level_achieved
    /// <summary>
    /// Unlike the other event names this one carries no af_ prefix, so keep it as is to match what
    /// is already reported.
    /// </summary>
    public const string SCREEN_VIEW = "screen_view"; //界面浏览 screen_view
    public const string AD_VIEW = "af_ad_view"; //广告浏览 ad_view
    public const string POPUP = "af_popup"; //弹窗展示 popup
    public const string SUBSCRIBE = "af_subscribe"; //订阅 subscribe
    public const string BINDING = "af_binding"; //社交账户绑定 binding

    public const string BUTTON_NAME = "af_button_name";
    public const string TIME = "af_time";
    public const string EVENT_ID = "af_event_id";

    /// <summary>
    /// Also without the af_ prefix, matching the screen view event it belongs to.
    /// </summary>
    public const string SCREEN_NAME = "screen_name";
    public const string AD_TYPE = "af_adrev_ad_type";
    public const string AD_SCENE = "af_ad_scene";
    public const string VIEW = "af_view";
    public const string IS_FREE_TRIAL = "af_is_free_trial";

    public const string SOCIAL_TYPE = "af_social_type";

    /// <summary>
    /// Values sent under BUTTON_NAME to tell which button was clicked.
    /// </summary>
    public const string START_TRIAL_BUTTON = "start_trial";
    public const string QUICK_BUY_BUTTON = "quick_buy";
    public const string MENU_CLICK_BUTTON = "menu_click";
    public const string STARTERCHEFPACK_CLICK_BUTTON = "starterchefpack_click";
    public const string ADVANCEDCHEFPACK_CLICK_BUTTON = "advancedchefpack_click";
    public const string REBIRTH_CLICK_BUTTON = "rebirth_click";
    
    public const string Ad_OFFLINE_CLICK_BUTTON = "ad_offline_click";
    public const string Ad_GOURMET_PLATE_CLICK_BUTTON = "ad_gourmet_plate_click";
    public const string Ad_GOURMET_MULTIPLE_CLICK_BUTTON = "ad_gourmet_multiple_click";
    public const string Ad_SHOP_FREE_CLICK_BUTTON = "ad_shop_free_click";
    public const string Ad_SHOP_UPGRADE_CLICK_BUTTON = "ad_shop_upgrade_click";
    public const string Ad_SPEED_MULTIPLE_CLICK_BUTTON = "ad_speed_multiple_click";
    public const string Ad_TURNTABLE_CLICK_BUTTON = "ad_turntable_click";
    public const string Ad_OUTPUTPROP_CLICK_BUTTON = "ad_outputprop_click";
    public const string Ad_ADDGOLD_CLICK_BUTTON = "ad_addgold_click";
    public const string Ad_SPEEDUP_CLICK_BUTTON = "ad_speedup_click";
    public const string Ad_LEVELUP_CLICK_BUTTON = "ad_levelup_click";

    /// <summary>
    /// Value for AD_TYPE; the currency string goes with ad revenue reporting.
    /// </summary>
    public const string AD_REWARDED_VIDEO = "rewarded_video";
    public const string AD_USD = "USD";

    public const string SOCIAL_FACEBOOK = "facebook";

    //offline_earnings 离线节点二倍收益
    public const string SCENE_OFFLINE_EARNINGS = "offline_earnings";

    //internet_star_plate 菜品星星奖励二倍收益
    public const string SCENE_INTERNET_STAR_PLATE = "internet_star_plate";

    //internet_star_2x 网络星星奖励二倍收益
    public const string SCENE_INTERNET_STAR_2X = "internet_star_2x";

    //buy_dish 商店免费购买菜品
    public const string SCENE_BUY_DISH = "buy_dish";

    //upgrade_dish_after_buy 商店购买菜品升级
    public const string SCENE_UPGRADE_DISH_AFTER_BUY = "upgrade_dish_after_buy";

    //speed_up_waitress 加快厨师工作
    public const string SCENE_SPEED_UP_WAITRESS = "speed_up_waitress";

    //轮盘转盘
    public const string SCENE_TURNTABLE = "turntable";
    
    /// <summary>
    /// 增幅道具 广告
    /// Outputprop
    /// </summary>
    public const string SCENE_OUTPUTPROP = "outputprop";
    
    /// <summary>
    /// 增幅道具 广告
    /// addGoldprop
    /// </summary>
    public const string SCENE_ADDGOLDPROP = "addGoldprop";
    
    /// <summary>
    /// 增幅道具 广告
    /// speedupprop
    /// </summary>
    public const string SCENE_SPEEDUPPROP = "speedupprop";
    
    /// <summary>
    /// 增幅道具 广告
    /// levelup
    /// </summary>
    public const string SCENE_LEVELUP = "levelup";

    public const string SHARE_NEW_FOOD = "share_new_food"; //分享
    public const string MAIN_SCENE_INVITE_FRIEND = "main_scene_invite_friend"; //邀请朋友
    public const string CHEF_LIST_INVITE_FRIEND = "chef_list_invite_friend"; //厨师列表 邀请朋友
}
