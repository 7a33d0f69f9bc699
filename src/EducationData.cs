/*
 * Acts as the central hub for game state. preload sets each area up in a fixed order, update and
 * lateUpdate drive boost timers, ad props and saving each frame, and stop unhooks everything
 * again. Changes to gold, gems, experience, buoys, fish, ad props and shop purchases mark a module
 * name as dirty through addCacheData. lateUpdate, or losing focus, then saves each dirty module's
 * handler once through ModuleManager. The current event is loaded first, because multipliers, gold
 * keys and offline rewards all read currentEventData. Time spent away becomes either a direct gold
 * credit or a reward popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class EducationData
{
    #region Main

	/// <summary>
	/// UI node whose output display is refreshed after each login outcome; it must be set before
	/// those events fire, and stop clears it.
	/// </summary>
	public EducationUI.EducationNode mainNode;

	public EducationData()
	{
		
	}

	#region Cache Paras

	/// <summary>
	/// Set of dirty module names; values are always 1, so only key presence matters, and repeated
	/// marks within a frame collapse into a single save.
	/// </summary>
	private Dictionary<string, int> _saveCacheCounts;
	
	#endregion

	#region OnChange

	/// <summary>
	/// Events raised for UI listeners; stop nulls them so subscribers are released. Several, such
	/// as changeResourceEvent and changeUserDataEvent, are invoked without a null check, so a
	/// listener must be attached before the matching actions run.
	/// </summary>
	public event OnChangeResource changeResourceEvent;
	public event OnChangeUserData changeUserDataEvent;
	public event OnChangeLevel changeLevelEvent;
	public event OnExpireChange expireChangeEvent;
	public event OnExpireOver expireOverEvent;
	public event OnUnlockBuoy unlockBuoyEvent;
	public event OnUpgradeBuoy upgradeBuoyEvent;
	public event OnUpgradeFishSpeed upgradeFishSpeedEvent;

	public event OnPrepareAppearAdProp prepareAppearAdProp;
	public event OnDisappearAdProp disappearAdProp;

	#endregion

	#region OnChange

	/// <summary>
	/// Raised only when the multipleOutput value actually changes.
	/// </summary>
	public event OnMultipleOutput multipleOutputEvent;

	#endregion

	#region OnChange

	public event OnExpChange expChangeEvent;

	#endregion

	#region Reborn

	/// <summary>
	/// Raised by rebirthReloadData.
	/// </summary>
	public event OnRebirthTrigger rebirthTriggerEvent;

	#endregion
	
	#endregion

	#region Preload

	public void preload()
	{
		// Created first because preloadEvent already calls addCacheData("event").
		_saveCacheCounts = new Dictionary<string, int>();
		
		// Removed again in stop; see OnApplicationFocus for what focus changes do.
		Global.Instance.OnFocus += OnApplicationFocus;
		
		preloadEvent();
		startEvent();
		startUser();

		// startResource reads currentEventData.config.Extra, so preloadEvent must have run; it
		// seeds the two boost timers from AdPropDataHandler.
		startResource();
		startFaceBook();

		startFish();
		startBuoy();
		startOffline();

		// One zero-length resource update combines the multipliers before the first frame.
		startResourceOver();

		startAdProp();

		// The message source is turned into a module name, and UserInfo is cast with "as", giving
		// null when it is some other type.
		GameLib.NotificationCenter.NotificationCenter.Default.Register(
			"UnlockSystem",
			this,
			(msg) => { unlockSystem(ObjectConvert.toString(msg.Source, (string)null), msg.UserInfo as UnlockSystemData); }
		);
	}

	/// <summary>
	/// Unlock checks for the stored level run only on first login; later level-ups reach them
	/// through onChangeLevelEvent.
	/// </summary>
	public void preloadOver(bool firstLogin)
	{
		if (firstLogin)
		{
			DataHandler<UnlockSystemDataHandler>.Instance.checkUnlockSystemByLevel(userData.userLevel);
		}
	}

	#region Update

	public void update(float dt)
	{
		updateResource(dt);
		updateFish(dt);

		updateAdProp(dt);
	}

	/// <summary>
	/// Runs after the frame's changes, so each dirty module is saved at most once per frame.
	/// </summary>
	public void lateUpdate(float dt)
	{
		lateUpdateCacheData(dt);
	}

	#endregion

	#region Destroy

	/// <summary>
	/// Nulling the events drops every external subscriber; the other stop methods then undo their
	/// matching start calls.
	/// </summary>
	public void stop()
	{
		prepareAppearAdProp = null;
		disappearAdProp = null;

		unlockBuoyEvent = null;
		upgradeBuoyEvent = null;
		
		changeResourceEvent = null;
		changeUserDataEvent = null;
		changeLevelEvent = null;
		expireChangeEvent = null;
		expireOverEvent = null;

		multipleOutputEvent = null;

		expChangeEvent = null;

		rebirthTriggerEvent = null;
		
		mainNode = null;
		
		stopBuoy();
		stopFish();
		stopFaceBook();
		stopUser();
		stopAdProp();
		stopEvent();
		
		Global.Instance.OnFocus -= OnApplicationFocus;

		// Drops the UnlockSystem registration made in preload.
		GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister(
			"UnlockSystem",
			this,
			null
		);
	}
	
	#endregion

	/// <summary>
	/// On regaining focus boost expiry is re-evaluated and the time away is counted, so offline
	/// rewards may pop up; on losing focus all pending module saves are flushed at once and the
	/// time of leaving is stamped, since the app may not return.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		Debug.Log("OnApplicationFocus:" + focusStatus);
		
		// Acts only on gaining focus; it returns at once on losing it.
		refreshResourceExpireTime(focusStatus);
		if (focusStatus)
		{
			// The away duration is updated before checkPopup reads
			// currentEventData.offlineDuration.
			DataHandler<EventDataHandler>.Instance.updateOfflineDuration(currentEventData);
			checkPopup();
		}
		else
		{
			// Flushes pending saves immediately, because no further frame may run; the dt value is
			// ignored.
			lateUpdateCacheData(0);
			DataHandler<EventDataHandler>.Instance.updateLastOfflineTime(currentEventData);
		}

		if (!focusStatus && SingletonData<NotificationManager>.Instance.GetNotificationsAllowed())
		{
			SingletonData<NotificationManager>.Instance.ScheduleLogin();
		}
	}
	
	#endregion

	#region CacheData

	/// <summary>
	/// Each dirty name must be a key of ModuleManager.moduleDatas, or the indexer throws. The set
	/// is cleared only after the loop, since changing a dictionary during foreach throws.
	/// </summary>
	private void lateUpdateCacheData(float dt)
	{
		if (_saveCacheCounts.Count == 0)
		{
			return;
		}

		foreach (KeyValuePair<string, int> kvp in _saveCacheCounts)
		{
			IDataHandler dataHandler = ConfigHandler<ModuleManager>.Instance.moduleDatas[kvp.Key];
			dataHandler.SaveCacheData();
		}
		
		_saveCacheCounts.Clear();
	}
	
	private void addCacheData(string module)
	{
		// Uses indexer assignment rather than Add, so marking the same module twice does not
		// throw.
		_saveCacheCounts[module] = 1;
	}

	private void saveCacheData()
	{
		// Saves every registered module whatever its dirty flag, then resets the dirty set.
		Dictionary<string, IDataHandler> cacheDatas = ConfigHandler<ModuleManager>.Instance.moduleDatas;
		
		foreach (KeyValuePair<string, IDataHandler> kvp in cacheDatas)
		{
			kvp.Value.SaveCacheData();
		}
		
		_saveCacheCounts.Clear();
	}
	
	#endregion

	#region 功能解锁

	private void unlockSystem(string module, UnlockSystemData data)
	{
	}

	#endregion

	#region 弹框

	public void checkPopup()
	{
		checkPopupOffline();
	}
	
	#endregion

	#region AdProp

	/// <summary>
	/// Holds the speedup and add-gold UI data, which are ticked each frame and unhooked in stop.
	/// </summary>
	private List<AdPropUIData> _adPropUIDatas = new List<AdPropUIData>();

	public AdPropUIData speedupUIData;
	public AdPropUIData addGoldUIData;
	
	/// <summary>
	/// These config properties read AdPropDataHandler again on every access.
	/// </summary>
	public AdPropConfig outputConfig => DataHandler<AdPropDataHandler>.Instance.adPropConfig.outputConfig;
	public AdPropConfig speedupConfig => DataHandler<AdPropDataHandler>.Instance.adPropConfig.speedupConfig;
	public AdPropConfig addGoldConfog => DataHandler<AdPropDataHandler>.Instance.adPropConfig.addGoldConfig;

	/// <summary>
	/// The speedup and add-gold props get UI data; the output prop has none (its button follows
	/// the ad network).
	/// </summary>
	private void startAdProp()
	{
		// Cleared so that a second preload does not duplicate entries.
		_adPropUIDatas.Clear();
		
		AdPropUIData speedupUIData = new AdPropUIData();
		speedupUIData.startAdProp(speedupConfig, this);
		// UI-data signals are forwarded to this class's own events, which re-raise them to the UI.
		speedupUIData.prepareAppearAdProp += prepareAppearAdPropEvent;
		speedupUIData.disappearAdPropEvent += disappearAdPropEvent;
		_adPropUIDatas.Add(speedupUIData);
		this.speedupUIData = speedupUIData;

		addGoldUIData = new AdPropUIData();
		addGoldUIData.startAdProp(addGoldConfog, this);
		addGoldUIData.prepareAppearAdProp += prepareAppearAdPropEvent;
		addGoldUIData.disappearAdPropEvent += disappearAdPropEvent;
		_adPropUIDatas.Add(addGoldUIData);
	}
	
	/// <summary>
	/// Unhooks the handlers but keeps the list; startAdProp clears it on restart.
	/// </summary>
	private void stopAdProp()
	{
		foreach (AdPropUIData adPropUIData in _adPropUIDatas)
		{
			adPropUIData.prepareAppearAdProp -= prepareAppearAdPropEvent;
			adPropUIData.disappearAdPropEvent -= disappearAdPropEvent;
		}
	}

	private void updateAdProp(float dt)
	{
		foreach (AdPropUIData adPropUIData in _adPropUIDatas)
		{
			adPropUIData.updateAdProp(dt);
		}
	}

	private void prepareAppearAdPropEvent(AdPropConfig config)
	{
		prepareAppearAdProp(config);
	}

	private void disappearAdPropEvent(AdPropConfig config)
	{
		disappearAdProp(config);
	}

	#region AdProp 功能

	public void outputAddRemainTime(bool isAd = true)
	{
		addRemainTime(outputConfig, isAd);
	}
	public void speedupAddRemainTime(bool isAd = true)
	{
		addRemainTime(speedupConfig, isAd);
	}

	/// <summary>
	/// Config id 1 drives the output boost and id 2 the speedup boost; any other id changes no
	/// timer but is still marked for saving. The multiplier is replaced, not multiplied, so a new
	/// grant sets the current rate. Then the ad or non-ad duration goes to addRemainTime.
	/// </summary>
	public void addRemainTime(AdPropConfig config, bool isAd = true)
	{
		if (config.id == 1)
		{
			if (isAd)
			{
				multipleOutputData.multiple = config.ad.extra;
				multipleOutputData.addRemainTime(config.ad.duration);
			}
			else
			{
				multipleOutputData.multiple = config.notAd.extra;
				multipleOutputData.addRemainTime(config.notAd.duration);
			}
		}
		else if (config.id == 2)
		{
			if (isAd)
			{
				multipleSpeedupData.multiple = config.ad.extra;
				multipleSpeedupData.addRemainTime(config.ad.duration);
			}
			else
			{
				multipleSpeedupData.multiple = config.notAd.extra;
				multipleSpeedupData.addRemainTime(config.notAd.duration);
			}
		}

		addCacheData("adProp");
	}

	/// <summary>
	/// Id 1 has no UI data, so nothing happens for it; ids 2 and 3 end their props' UI state.
	/// onExpireOver calls this when the speedup expires.
	/// </summary>
	public void setAdPropOverStatus(AdPropConfig config)
	{
		if (config.id == 1)
		{
			
		}
		else if (config.id == 2)
		{
			speedupUIData.setAdPropOverStatus();
		}
		else if (config.id == 3)
		{
			addGoldUIData.setAdPropOverStatus();
		}
	}
	
	#endregion
	
	#endregion

	#region Facebook

	/// <summary>
	/// Each of the three login outcomes refreshes the main node's output UI.
	/// </summary>
	private void startFaceBook()
	{
		DataHandler<FacebookManager>.Instance.LoginFailEvent += refreshFacebookMultiply;
		
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent += refreshFacebookMultiply;
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent += refreshFacebookMultiply;
	}
	
	private void stopFaceBook()
	{
		DataHandler<FacebookManager>.Instance.LoginFailEvent -= refreshFacebookMultiply;
		
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginFailEvent -= refreshFacebookMultiply;
		DataHandler<UserBaseDataHandler>.Instance.FacebookLoginEndEvent -= refreshFacebookMultiply;
	}

	private void refreshFacebookMultiply()
	{
		mainNode.updateOutputUI();
	}

	#endregion

	#region Fish

	public FishData fishData => DataHandler<FishDataHandler>.Instance.fishData;
	public FishConfig fishConfig => DataHandler<FishDataHandler>.Instance.fishConfig;

	/// <summary>
	/// Created in startFish from the current fish data and cleared in stopFish.
	/// </summary>
	public FishUIData fishUIData;

	private void startFish()
	{
		fishUIData = new FishUIData(fishData, this);
	}

	private void updateFish(float dt)
	{
	}

	private void stopFish()
	{
		fishUIData = null;
	}

	#region Fish 功能

	#region Offline

	/// <summary>
	/// Sums the speeds of unlocked buoys only, then multiplies by fish output per unit of fish
	/// speed and by time. Example: unlocked speeds 1 and 2 give 3; output 10 over speed 5 gives 2;
	/// time 60 gives 3 × 2 × 60 = 360.
	/// </summary>
	public double getOfflineOutputByTime(int time)
	{
		double reward = 0;
		foreach (var buoyData in buoyDatas)
		{
			if (buoyData.status == BuoyStatus.Unlock)
			{
				reward += buoyData.speed;
			}
		}

		double perOutput = fishData.output / fishData.speed;

		return reward * perOutput * time;
	}
	
	#endregion

	private void saveFish()
	{
		addCacheData("fish");
	}
	
	public void upgradeFishOutput()
	{
		fishData.upgradeOutput();

		saveFish();
	}

	/// <summary>
	/// The event is null-checked here, so no listener is required.
	/// </summary>
	public void upgradeFishSpeed()
	{
		fishData.upgradeSpeed();

		if (upgradeFishSpeedEvent != null)
			upgradeFishSpeedEvent();

		saveFish();
	}

	#endregion

	#endregion

	#region Buoy

	/// <summary>
	/// Array order matters, because unlocking opens buoys in index order.
	/// </summary>
	public BuoyData[] buoyDatas => DataHandler<BuoyDataHandler>.Instance.buoyDataArray;
	
	/// <summary>
	/// FindAll builds a new list on every access: buoys that are unlocked or in the middle of
	/// unlocking.
	/// </summary>
	public List<BuoyData> showBuoyDatas =>
		DataHandler<BuoyDataHandler>.Instance.buoyDataList.FindAll(x =>
			x.status == BuoyStatus.Unlock || x.status == BuoyStatus.Unlocking);
	
	public List<BuoyData> unlockBuoyDatas =>
		DataHandler<BuoyDataHandler>.Instance.buoyDataList.FindAll(x =>
			x.status == BuoyStatus.Unlock);

	/// <summary>
	/// Lazy cache of buoy UI data keyed by buoy id.
	/// </summary>
	private Dictionary<int, BuoyUIData> _buoyUIDatas;

	private void startBuoy()
	{
		_buoyUIDatas = new Dictionary<int, BuoyUIData>();
	}

	private void stopBuoy()
	{
		_buoyUIDatas.Clear();
	}

	#region Buoy 功能

	/// <summary>
	/// In one pass, each Lock buoy whose predecessor is Unlock becomes Unlocking; index 0 is never
	/// promoted here. Example: [Unlock, Unlock, Lock, Lock] becomes [Unlock, Unlock, Unlocking,
	/// Lock], because index 3's predecessor is then Unlocking, not Unlock.
	/// </summary>
	public void uplockingBuoy()
	{
		int length = buoyDatas.Length;
		for (int i = 0; i < length; i++)
		{
			BuoyData buoyData = buoyDatas[i];
			if (buoyData.status == BuoyStatus.Lock)
			{
				int unlockIndex = i - 1;
				if (unlockIndex <= -1)
				{
					continue;
				}

				BuoyData preBuoyData = buoyDatas[unlockIndex];
				if (preBuoyData.status == BuoyStatus.Unlock)
				{
					buoyData.status = BuoyStatus.Unlocking;
				}
			}
		}

		saveBuoy();
	}
	
	public void unlockBuoy(BuoyData data)
	{
		// Unlocks first so the next pass sees this buoy as Unlock and opens the buoy after it.
		data.unlock();

		uplockingBuoy();

		unlockBuoyEvent(data);
		
		saveBuoy();
	}

	/// <summary>
	/// An Unlocking buoy is unlocked and an Unlock buoy gains a level; a Lock buoy is unchanged,
	/// but the reminder is still scheduled and the buoy module still marked.
	/// </summary>
	public void upgradeBuoy(BuoyData data)
	{
		if (data.status == BuoyStatus.Unlocking)
		{
			unlockBuoy(data);
		}
		else if (data.status == BuoyStatus.Unlock)
		{
			data.upgradeLevel();
			upgradeBuoyEvent(data);
		}

		if (SingletonData<NotificationManager>.Instance.GetNotificationsAllowed()) {
			SingletonData<NotificationManager>.Instance.ScheduleLogin();
		}
		
		saveBuoy();
	}

	private void saveBuoy()
	{
		addCacheData("buoy");
	}

	/// <summary>
	/// Builds one UI data per buoy id and returns that same instance afterwards.
	/// </summary>
	public BuoyUIData getBuoyUIData(BuoyData d)
	{
		BuoyUIData data = null;
		if (!_buoyUIDatas.TryGetValue(d.id, out data))
		{
			data = new BuoyUIData(d, this);
			_buoyUIDatas[d.id] = data;
		}

		return data;
	}
	
	public BuoyUIData getBuoyUIDataById(int id)
	{
		// The id must exist in the handler's buoyDatas, or the indexer throws.
		BuoyData d = DataHandler<BuoyDataHandler>.Instance.buoyDatas[id];
		return getBuoyUIData(d);
	}

	#endregion

	#endregion

	#region Event

	public EventData currentEventData { get; private set; }
	public EventData[] allEventDataList => DataHandler<EventDataHandler>.Instance.allEventDataList;

	private void preloadEvent()
	{
		Debug.Log("preloadEvent:" + SingletonData<SettingManager>.Instance.currentSceneName);
		// Chosen by the current scene name; later reads of currentEventData depend on this.
		currentEventData = DataHandler<EventDataHandler>.Instance.getEventData(SingletonData<SettingManager>.Instance.currentSceneName);
		DataHandler<UnlockSystemDataHandler>.Instance.updateUnlockSystem = currentEventData.updateUnlockSystem;
		
		GameSDK.ChannelManager.Instance.TrackingLevelAchievedEvent(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, currentEventData.id);
		
		addCacheData("event");
	}

	/// <summary>
	/// Builds one UI data per event; a later event with the same id replaces the earlier entry.
	/// </summary>
	private void startEvent()
	{
		_eventUIDatas = new Dictionary<int, EventUIData>();
		EventData[] datas = allEventDataList;
		foreach (EventData data in datas)
		{
			EventUIData uiData = new EventUIData(data, this);
			_eventUIDatas[data.id] = uiData;
		}
	}

	private void stopEvent()
	{
		_eventUIDatas.Clear();
		DataHandler<EventDataHandler>.Instance.cleanUIData();
	}

	private Dictionary<int, EventUIData> _eventUIDatas = null;

	public EventUIData getEventUIData(int id)
	{
		// Throws for an id that startEvent did not build.
		EventUIData uiData = _eventUIDatas[id];
		uiData.updateValue();
			
		return uiData;
	}

	/// <summary>
	/// Linear search for id + 1; returns null when the current event is the last one.
	/// </summary>
	public EventData getNextEventData()
	{
		int nextId = currentEventData.id + 1;
		
		EventData[] eventDatas = allEventDataList;
		foreach (EventData eventData in eventDatas)
		{
			if (eventData.id == nextId)
			{
				return eventData;
			}
		}

		return null;
	}

	#endregion

	#region Offline

	public int offlineMaxTime => DataHandler<OfflineDataHandler>.Instance.offlineConfig.maxTime;
	public int offlineMinTime => DataHandler<OfflineDataHandler>.Instance.offlineConfig.minTime;
	
	/// <summary>
	/// Set in startOffline; it scales only the popup amount, not direct credits.
	/// </summary>
	public float offlineRate;

	public void startOffline()
	{
		offlineRate = EduParameter.OfflineCF;
	}
	
	public void stopOffline()
	{
		
	}

	#region Offline 功能

	/// <summary>
	/// A duration of zero or less does nothing. Otherwise the duration is zeroed and the event
	/// marked dirty before granting, so the same time away is not paid twice.
	/// </summary>
	private void checkPopupOffline()
	{
		int time = currentEventData.offlineDuration;
		Debug.Log("EventDataHandler.checkPopupOffline time " + time);
		if (time <= 0)
		{
			return;
		}

		addCacheData("event");

		currentEventData.offlineDuration = 0;
		
		checkPopupOfflineReward(time);
	}

	/// <summary>
	/// Clamps time to the maximum, then computes the base amount c0 and the scaled amount c. If c0
	/// ≤ 0, nothing is granted. A clamped time below the minimum credits c0 directly, with
	/// experience and without the rate; otherwise the popup gets both amounts and the gold key.
	/// Example: max 3600, min 60; time 7200 clamps to 3600 and pops up, while time 30 is credited
	/// directly.
	/// </summary>
	private void checkPopupOfflineReward(int time)
	{
		int t = Mathf.Min(time, offlineMaxTime);
		double c0 = getOfflineOutputByTime(t);
		double c = c0 * offlineRate;
		
		Debug.Log(string.Format("EventDataHandler.checkPopupOffline:time.{0}, t.{1}, c.{2}, event:{3}" ,time, t, c0, currentEventData.config.Key));
		
		if (c0 <= 0)
		{
			return;
		}

		if (t < offlineMinTime)
		{
			outputAddGold(c0, false, true);
		}
		else
		{
			Debug.Log("EventDataHandler.checkPopupOffline 弹出");
			DataHandler<OfflineDataHandler>.Instance.originOfflineAddGold = c0;
			DataHandler<OfflineDataHandler>.Instance.offlineAddGold = c;
			DataHandler<OfflineDataHandler>.Instance.resourceGoldKey = currentEventData.goldKey;
			SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.OfflineRewardNode);
		}
	}

	/// <summary>
	/// Scaled reward for the full maximum time, from the current buoys and fish.
	/// </summary>
	public double getMaxOfflineReward()
	{
		int time = offlineMaxTime;
		double c0 = getOfflineOutputByTime(time);
		double c = c0 * offlineRate;
		return c;
	}

	#endregion
	
	#endregion

	#region Rebirth 

	public void rebirthReloadData(EventData eventData)
	{
		
		if (rebirthTriggerEvent != null)
			rebirthTriggerEvent();
	}

	#endregion
	
	#region Resource

	#region 衍生数据

	/// <summary>
	/// Gold key and object key follow the current event, so gold is stored separately per event.
	/// </summary>
	public int currentGoldKey => currentEventData.goldKey;
	public string currentGoldObjectKey => currentEventData.goldObjectKey;
	/// <summary>
	/// Stored gold count; getTotalGold is the UI-side tally.
	/// </summary>
	public double getRealGold => DataHandler<ResourceDataHandler>.Instance.GetCacheData(currentGoldKey).count;

	public double getTotalGem => DataHandler<ResourceDataHandler>.Instance.GetCacheData(2).count;

	/// <summary>
	/// Reset to 1 on each resource update and applied only when addGold is asked for the multiple.
	/// </summary>
	public float multipleGold { get; private set; }
	private float _multipleOutput;
	public float multipleOutput
	{
		get { return _multipleOutput; }
		private set
		{
			// The equality check means the event fires only on a real change.
			if (_multipleOutput == value)
			{
				return;
			}
			
			_multipleOutput = value;

			if (multipleOutputEvent != null)
				multipleOutputEvent();
		}
	}
	public float multipleSpeed { get; private set; }
	
	/// <summary>
	/// Keyed by timer type; startResource adds one output timer and one speedup timer.
	/// </summary>
	private Dictionary<int, ResourceMultipleData> _multipleDatas;

	/// <summary>
	/// The indexer throws if read before startResource.
	/// </summary>
	public ResourceMultipleData multipleOutputData => _multipleDatas[ResourceMultipleData.TypeOutput];
	public ResourceMultipleData multipleSpeedupData => _multipleDatas[ResourceMultipleData.TypeSpeedup];
	
	#endregion
	
	#region Resource 基础功能

	private void startResource()
	{
		_multipleDatas = new Dictionary<int, ResourceMultipleData>();

		multipleOutput = currentEventData.config.Extra;
		multipleSpeed = 1;
		multipleGold = 1;
		
		ResourceMultipleData multipleOutputData = new ResourceMultipleData();
		multipleOutputData.module = "adProp";
		multipleOutputData.type = ResourceMultipleData.TypeOutput;
		// The expiry time and multiplier are restored from AdPropDataHandler, and onExpireChange
		// writes them back.
		multipleOutputData.setExpireTime(DataHandler<AdPropDataHandler>.Instance.goldMultipleExpiredTime);
		multipleOutputData.multiple = DataHandler<AdPropDataHandler>.Instance.goldMultiple;
		_multipleDatas[multipleOutputData.type] = multipleOutputData;
		
		ResourceMultipleData multipleSpeedupData = new ResourceMultipleData();
		multipleSpeedupData.module = "adProp";
		multipleSpeedupData.type = ResourceMultipleData.TypeSpeedup;
		multipleSpeedupData.setExpireTime(DataHandler<AdPropDataHandler>.Instance.speedupMultipleExpiredTime);
		multipleSpeedupData.multiple = DataHandler<AdPropDataHandler>.Instance.speedupMultiple;
		_multipleDatas[multipleSpeedupData.type] = multipleSpeedupData;
		
		foreach (var kv in _multipleDatas)
		{
			kv.Value.onExpireChange += onExpireChange;
			kv.Value.onExpireOver += onExpireOver;
		}

		// The UI tally starts equal to the stored gold.
		getTotalGold = getRealGold;
	}

	private void startResourceOver()
	{
		updateResource(0);
	}
	
	/// <summary>
	/// Recomputed from scratch each call: output = event Extra × output-boost multiplier, and speed
	/// = speedup multiplier. Example: Extra 1.5 and boost 2 give 3. Each timer is ticked before its
	/// multiplier is read.
	/// </summary>
	private void updateResource(float dt)
	{
		multipleOutput = currentEventData.config.Extra;
		multipleSpeed = 1;
		multipleGold = 1;
		foreach (var kv in _multipleDatas)
		{
			kv.Value.update(dt);
			
			if (kv.Value.type == ResourceMultipleData.TypeOutput)
			{
				multipleOutput *= kv.Value.multiple;
			}
			else if (kv.Value.type == ResourceMultipleData.TypeSpeedup)
			{
				multipleSpeed *= kv.Value.multiple;
			}
		}
	}

	public void updateResourceStatus()
	{
		foreach (var kv in _multipleDatas)
		{
			kv.Value.updateRemainTimeEvent();
		}
	}
	
	/// <summary>
	/// After rebirth, each timer refreshes and the UI tally resyncs to the stored gold.
	/// </summary>
	private void rebirthUpdateResourceStatus()
	{
		foreach (var kv in _multipleDatas)
		{
			kv.Value.rebirthUpdateResourceStatus();
		}
		
		getTotalGold = getRealGold;
	}
	
	#endregion
	
	#region Result 主数据

	/// <summary>
	/// UI-facing gold tally; it diverges from stored gold when addGold runs with updateReal false.
	/// </summary>
	public double getTotalGold;

	/// <summary>
	/// Always reports ResourceData.IdGold, even for an event-specific gold key.
	/// </summary>
	public void addUIGold(double count)
	{
		getTotalGold += count;
		changeResourceEvent(ResourceData.IdGold);
	}
	
	/// <summary>
	/// Experience comes from the count as passed in, because addGold multiplies only its own copy.
	/// </summary>
	public void outputAddGold(double count, bool multiple = false, bool updateReal = true)
	{
		addGold(count, currentGoldKey, multiple, updateReal);

		double exp = getGoldExp(count);
		addExp(exp);
	}
	
	public void addGold(double count, bool multiple = false, bool updateReal = true)
	{
		addGold(count, currentGoldKey, multiple, updateReal);
	}

	/// <summary>
	/// Adds to the given key's stored count and optionally to the UI tally, then marks the resource
	/// module dirty and reports IdGold.
	/// </summary>
	public void addGold(double count, int goldKey, bool multiple = false, bool updateReal = true)
	{
		if (multiple)
		{
			count *= multipleGold;
		}

		ResourceData goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(goldKey);
		goldData.ReloadCount(goldData.count + count);

		if (updateReal)
		{
			addUIGold(count);
		}
		
		saveResource(ResourceData.IdGold);
	}

	/// <summary>
	/// Clamps both the stored count and the UI tally at zero and always returns NO_ERROR, so
	/// callers check checkGoldEnough first. Example: 50 stored and cost 80 leave 0.
	/// </summary>
	public ServerErrorCode costGold(double count)
	{
		ResourceData goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(currentGoldKey);
		goldData.ReloadCount(Mathd.Max(goldData.count - count, 0));
		
		getTotalGold = Mathd.Max(getTotalGold - count, 0);
		
		saveResource(ResourceData.IdGold);
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Clamped at zero, so a negative count cannot push gems below zero; gems have no UI tally.
	/// </summary>
	public void addGem(double count)
	{
		ResourceData goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(ResourceData.IdGem);
		goldData.ReloadCount(Mathd.Max(goldData.count + count, 0));
		saveResource(ResourceData.IdGem);
	}
	
	public ServerErrorCode costGem(double count)
	{
		ResourceData goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(ResourceData.IdGem);
		goldData.ReloadCount(Mathd.Max(goldData.count - count, 0));
		saveResource(ResourceData.IdGem);
		return ServerErrorCode.NO_ERROR;
	}

	#region 外部方法

	public bool checkGoldEnough(double cost)
	{
		return DataHandler<ResourceDataHandler>.Instance.CheckEnough(currentGoldKey, cost);
	}
	
	public double getGoldLackCount(double cost)
	{
		return DataHandler<ResourceDataHandler>.Instance.GetLackCount(currentGoldKey, cost);
	}
	
	public bool checkGemEnough(double cost)
	{
		return DataHandler<ResourceDataHandler>.Instance.CheckEnough(ResourceData.IdGem, cost);
	}
	
	public double getGemLackCount(double cost)
	{
		return DataHandler<ResourceDataHandler>.Instance.GetLackCount(ResourceData.IdGem, cost);
	}

	#endregion
	
	#region 保存数据

	/// <summary>
	/// Marks the resource module dirty and tells listeners which resource id changed.
	/// </summary>
	public void saveResource(int id)
	{
		addCacheData("resource");
		changeResourceEvent(id);
	}
	
	#endregion

	#endregion

	/// <summary>
	/// On regaining focus, each timer re-applies its own expireTime so its state reflects the time
	/// spent away.
	/// </summary>
	private void refreshResourceExpireTime(bool focusStatus)
	{
		if (!focusStatus)
			return;
		
		foreach (var kv in _multipleDatas)
		{
			kv.Value.setExpireTime(kv.Value.expireTime);
		}
	}
	
	/// <summary>
	/// For adProp timers, the expiry time and multiplier are mirrored into AdPropDataHandler by
	/// type; then the timer's module is marked dirty.
	/// </summary>
	private void onExpireChange (ResourceMultipleData data)
	{
		string module = data.module;
		if (data.module == "adProp")
		{
			if (data.type == ResourceMultipleData.TypeOutput)
			{
				DataHandler<AdPropDataHandler>.Instance.goldMultipleExpiredTime = data.expireTime;
				DataHandler<AdPropDataHandler>.Instance.goldMultiple = data.multiple;
			}
			else if (data.type == ResourceMultipleData.TypeSpeedup)
			{
				DataHandler<AdPropDataHandler>.Instance.speedupMultipleExpiredTime = data.expireTime;
				DataHandler<AdPropDataHandler>.Instance.speedupMultiple = data.multiple;
			}
		}
		
		addCacheData(module);
		
		if (expireChangeEvent != null)
			expireChangeEvent(data);
	}

	/// <summary>
	/// A speedup expiry also ends the speedup prop's UI state; an output expiry is only forwarded.
	/// </summary>
	private void onExpireOver(ResourceMultipleData data)
	{
		if (data.type == ResourceMultipleData.TypeSpeedup)
		{
			setAdPropOverStatus(speedupConfig);
		}

		if (expireOverEvent != null)
			expireOverEvent(data);
	}
	
	#endregion

	#region 统一奖励接口

	/// <summary>
	/// Every claim overload funnels into claimRewardByParameters; Default leaves the gold
	/// multiplier off.
	/// </summary>
	public void claimRewardId(int rewardId)
	{
		claimRewardIdByParamters(rewardId, ClaimRewardParameters.Default);
	}

	public void claimRewardIdByParamters(int rewardId, ClaimRewardParameters parameters)
	{
		claimRewardListByParameters(ConfigHandler<RewardDataHandler>.Instance.GetRewardList(rewardId), parameters);
	}
	
	public void claimRewardList(List<ObjectKeyCount> list)
	{
		claimRewardListByParameters(list, ClaimRewardParameters.Default);
	}

	public void claimRewardListByParameters(List<ObjectKeyCount> list, ClaimRewardParameters parameters)
	{
		foreach (ObjectKeyCount item in list)
		{
			claimRewardByParameters(item, parameters);
		}
	}
	
	public void claimReward(ObjectKeyCount item)
	{
		claimRewardByParameters(item, ClaimRewardParameters.Default);
	}

	/// <summary>
	/// Only object type "resource" with the gold, experience or gem keys grants anything; other
	/// types or keys are ignored. Reward gold goes to the current event's key and, unlike
	/// outputAddGold, grants no experience.
	/// </summary>
	public void claimRewardByParameters(ObjectKeyCount item, ClaimRewardParameters parameters)
	{
		ObjectConfig ObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(item.Key);
		switch(ObjectConfig.Type)
		{
			case "resource":
				if (item.Key == "resourceGold")
				 addGold(item.Count, parameters.multiple); 
				else if (item.Key == "resourceExp")
				 addExp(item.Count);
				else if (item.Key == "resourceGem")
					addGem(item.Count);
				break;
			default:
				break;
		}
	}
	
	#endregion
	
	#region 商店奖励

	public bool claimShopProductReward(ShopProductConfig productConfig)
	{
		ShopProductData productData = DataHandler<ShopDataHandler>.Instance.shopProductDatas[productConfig.ProductId];
		// Counted for every product type, including those that grant nothing here.
		productData.currentCount++;
		
		// piggyBank and removeAds products claim no reward list; other types claim RewardId with
		// the multiplier off. The method always returns true.
		if (productConfig.Type == "piggyBank")
		{
		}
		else if (productConfig.Type != "removeAds")
		{
			claimRewardIdByParamters(productConfig.RewardId, default(ClaimRewardParameters));
		}

		addCacheData("shop");
		
		return true;
	}
	
	#endregion

	#region User

	public GameUserData userData => DataHandler<UserDataHandler>.Instance.GameUserData;

	private void startUser()
	{
		// The class listens to its own level event so that level-ups run unlock checks.
		changeLevelEvent += onChangeLevelEvent;
	}
	
	private void stopUser()
	{
		changeLevelEvent -= onChangeLevelEvent;
	}

	public double getNeedExp(int level)
	{
		return userData.getLevelExp(level);
	}
	
	/// <summary>
	/// Adds experience only; a level-up waits for upgradeLevel.
	/// </summary>
	public void addExp(double addExp)
	{
		GameUserData userData = this.userData;
		userData.addExp(addExp);
		
		if (expChangeEvent != null)
			expChangeEvent(addExp);
		
		saveUser();
	}

	public void upgradeLevel()
	{
		// Raises at most one level per call, when experience reaches the next level's threshold.
		// Example: level 3 whose getLevelExp(4) ≤ exp becomes level 4.
		if (userData.exp >= userData.getLevelExp(userData.userLevel + 1))
		{
			userData.addLevel();
			changeLevelEvent(userData.userLevel);
			saveUser();
		}
	}

	private void saveUser()
	{
		addCacheData("user");
		changeUserDataEvent();
	}

	private void onChangeLevelEvent(int level)
	{
		DataHandler<UnlockSystemDataHandler>.Instance.checkUnlockSystemByLevel(level);

		addCacheData("unlockSystem");
	}

	public void onChangeLevelEventByUI()
	{
	}

	#region Gold/Exp 转换

	/// <summary>
	/// BaseGoldExp × gold × GoldExpCF^(level − 1); at level 1 the power is 1.
	/// </summary>
	public double getGoldExp(double gold)
	{
		double baseExp = EduParameter.BaseGoldExp * gold;
		int level = userData.userLevel;
		return baseExp * Mathd.Pow(EduParameter.GoldExpCF, level - 1);
	}
	
	/// <summary>
	/// LevelUpBaseGold × LevelUpGoldCF^(level − 1); it grows geometrically with level.
	/// </summary>
	public double getLevelUpGetGold()
	{
		double baseGold = EduParameter.LevelUpBaseGold;
		int level = userData.userLevel;
		return baseGold * Mathd.Pow(EduParameter.LevelUpGoldCF, level - 1);
	}

	#endregion
	
	#endregion
}
