using System.Collections.Generic;
using AppsFlyerSDK;

namespace GameSDK
{
    /// <summary>
    /// The channel's SDKs: starts the analytics SDK and reports the in-app events named in
    /// CustomInAppEvents.
    /// </summary>
    public class ChannelManager
    {
        public const string AppsFlyerDevKey = "idle-game-dev-key";
        public const string AppId = "idle.game";

        private static ChannelManager _instance;

        public static ChannelManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ChannelManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Set once InitStatSDK has started the analytics SDK; the loading screen waits for it.
        /// </summary>
        public static bool isStatSDKStarted { get; private set; }

        public void InitStatSDK()
        {
            if (isStatSDKStarted)
            {
                return;
            }
            AppsFlyer.initSDK(AppsFlyerDevKey, AppId);
            AppsFlyer.startSDK();
            isStatSDKStarted = true;
        }

        public void TrackingClickButton(object userId, string buttonName, int eventId)
        {
            SetUser(userId);
            AppsFlyer.sendEvent(CustomInAppEvents.CLICK_BUTTON, new Dictionary<string, string>
            {
                { CustomInAppEvents.BUTTON_NAME, buttonName },
                { CustomInAppEvents.EVENT_ID, eventId.ToString() }
            });
        }

        public void TrackingLevelAchievedEvent(object userId, int eventId)
        {
            SetUser(userId);
            AppsFlyer.sendEvent(CustomInAppEvents.EVENT_LEVEL_ACHIEVED, new Dictionary<string, string>
            {
                { CustomInAppEvents.EVENT_ID, eventId.ToString() }
            });
        }

        /// <summary>
        /// A rewarded video watched to the end, for the reward of adScene.
        /// </summary>
        public void TrackingAdViewEvent(int eventId, string adScene)
        {
            AppsFlyer.sendEvent(CustomInAppEvents.AD_VIEW, new Dictionary<string, string>
            {
                { CustomInAppEvents.AD_TYPE, CustomInAppEvents.AD_REWARDED_VIDEO },
                { CustomInAppEvents.AD_SCENE, adScene },
                { CustomInAppEvents.EVENT_ID, eventId.ToString() }
            });
        }

        private static void SetUser(object userId)
        {
            AppsFlyer.setCustomerUserId(userId.ToString());
        }
    }
}
