/*
 * Declares the game's callback signatures for ads and ad props, avatars, Facebook login and
 * requests, app focus and pause, experience, levels, resources, buoys and event refresh and
 * unlock. All are plain delegate types, and subscribers must match each signature exactly.
 */
using System.Collections.Generic;

/// <summary>
/// Delivers the avatar result as a string-keyed dictionary, while GetUserAvatarResult below
/// delivers a Texture directly.
/// </summary>
public delegate void GetAvatarTextureResult(Dictionary<string, object> results);
public delegate void GetUserAvatarResult(UnityEngine.Texture texture);

public delegate void OnApplicationFocusDelegate(bool focusStatus);
public delegate void OnApplicationPauseDelegate(bool pauseStatus);
public delegate void OnChangeLevel(int level);
public delegate void OnChangeResource(int id);
public delegate void OnChangeStage();
public delegate void OnChangeUserData();
public delegate void OnDisappearAdProp(AdPropConfig adConfig);
public delegate void OnDisappearAdPropUIData(AdPropConfig adConfig);
public delegate void OnEvenUnlockOver();
public delegate void OnEventRefreshOver();
public delegate void OnEventRefreshUpdate();
public delegate void OnEventUnlockUpdate();
/// <summary>
/// Experience is passed as a double rather than an int.
/// </summary>
public delegate void OnExpChange(double exp);
public delegate void OnExpireChange(ResourceMultipleData data);
public delegate void OnExpireOver(ResourceMultipleData data);
public delegate void OnFacebookAppRequestResult(FacebookRequestData requestingData);
public delegate void OnFacebookGetPlayerInfoResult(Dictionary<string, object> userData);
public delegate void OnFacebookLoginEnd();
public delegate void OnFacebookLoginFail();
public delegate void OnFacebookLoginSuccess();
public delegate void OnLoginEnd();
public delegate void OnMultipleOutput();
public delegate void OnMyFriendsUpdate();
public delegate void OnOfflineTrigger();
/// <summary>
/// Paired with OnRequestAdResult; both carry the ad kind and a bool result, while
/// OnRequestAdTimeout carries only the ad kind.
/// </summary>
public delegate void OnPlayAdResult(AdsType type, bool result);
/// <summary>
/// These two prepare signatures mirror the two disappear signatures; each takes an AdPropConfig.
/// </summary>
public delegate void OnPrepareAppearAdProp(AdPropConfig adConfig);
public delegate void OnPrepareAppearAdPropUIData(AdPropConfig adConfig);
public delegate void OnRebirthTrigger();
public delegate void OnRemovedFromStageEvent();
public delegate void OnRequestAdResult(AdsType type, bool result);
public delegate void OnRequestAdTimeout(AdsType type);
public delegate void OnUnlockBuoy(BuoyData buoyData);
public delegate void OnUpgradeBuoy(BuoyData buoyData);
public delegate void OnUpgradeFishSpeed();
