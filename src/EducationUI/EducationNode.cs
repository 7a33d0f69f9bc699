/*
 * Builds and runs the main game screen as a FairyGUI component. Awake runs from
 * ConstructFromResource and starts each subsystem in a fixed order: notifications, ads, object
 * pools, data, UI, rules, units, buttons, menu, swipe, then the final data pass. It then registers
 * GameUpdate as a per-frame timer. Each frame moves the data, units and rules forward, drives a
 * small status machine from Prepare to Progress, and applies queued UI refreshes and label
 * animations. Events from EducationData become integer UI ids that are gathered in one dictionary
 * and applied once per frame. OnDestroy undoes the setup and runs only once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using FairyGUI;
using FairyGUI.Utils;
using Spine.Unity;
using Spine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using GameLib.NotificationCenter;
using GamePurchasing;

namespace EducationUI
{
	public class EducationNode : GComponent
	{
		/// <summary>
		/// Format string for the gold label. startUI replaces it with the localized string for the
		/// key "{0}", so every later write to the gold label uses the localized form.
		/// </summary>
		public static string GoldShowString = "{0}";
		/// <summary>
		/// Width limit for a notice's info node. Text wider than this is re-laid out at this fixed
		/// width so it wraps (see showNoticeInformationNodeByString).
		/// </summary>
		static float NotificationInfoW = 1238f;
		#region Ads 

		/// <summary>
		/// Seconds since startAds, counted up by lateUpdateAds each frame and compared against
		/// interstitialAdTime.
		/// </summary>
		float interstitialAdDelay = 0f;
		float interstitialAdTime = 60f;

		/// <summary>
		/// Subscribes to the AdsManager singleton's timeout event and restarts the delay counter.
		/// stopAds must run later to remove the handler, because the singleton outlives this node.
		/// </summary>
		void startAds()
		{
			SingletonData<AdsManager>.Instance.requestAdTimeoutEvent += onRequestAdTimeout;
			interstitialAdDelay = 0f;
		}
		void stopAds()
		{
			SingletonData<AdsManager>.Instance.requestAdTimeoutEvent -= onRequestAdTimeout;
		}
		/// <summary>
		/// Only a reward-video timeout shows a notice, using the ADS_NOT_PLAY error text. Other ad
		/// types fall through the switch silently.
		/// </summary>
		void onRequestAdTimeout(AdsType type)
		{
			switch (type)
			{
				case AdsType.RewardVideo:
				{
					showNoticeInformationNodeByErrorCode(ServerErrorCode.ADS_NOT_PLAY);
					break;
				}
			}
		}

		/// <summary>
		/// When ads have been removed, the callback is invoked at once with true and the method
		/// returns false, because no ad was shown. Otherwise the callback goes to AdsManager and
		/// its return value is passed back unchanged.
		/// </summary>
		public bool playRewardedVideoAd(System.Action<bool> resultCallback = null)
		{
			if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
			{
				resultCallback?.Invoke(true);
				return false;
			}
			bool ret = SingletonData<AdsManager>.Instance.ShowRewardedVideoAd(resultCallback);
			return ret;
		}
		public void playInterstitialAd()
		{
			if (SingletonData<SettingManager>.Instance.currentSceneName == "main"
				&& mainData.userData.userLevel < 10)
			{
				return;
			}
			if (interstitialAdDelay < interstitialAdTime)
			{
				return;
			}
			if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
			{
				return;
			}
		}

		/// <summary>
		/// Called from lateUpdate every frame, so interstitialAdDelay tracks elapsed seconds at
		/// frame rate.
		/// </summary>
		void lateUpdateAds(float dt)
		{
			interstitialAdDelay += dt;
		}


		#endregion

		#region Animation

		/// <summary>
		/// Gem label animation state: the value shown now, the target, the amount added per step,
		/// the step counter and the total number of steps. The gold fields below mirror these.
		/// </summary>
		double _showGemCount = 0;
		double _targetShowGemCount;
		double _increaseShowGemCount;
		int _currentGemCount = 0;
		int _gemCount = 0;

		double _showGoldCount = 0;
		double _targetShowGoldCount;
		double _increaseShowGoldCount;
		int _currentGoldCount = 0;
		int _goldCount = 0;


		SkeletonAnimation _gourmetGoldSa1;
		SkeletonAnimation _gourmetGoldSa2;
		SkeletonAnimation _userLevelPlateSa;

		public bool StopReloadResourceGoldUI = false;
		public bool StopReloadResourceGemUI = false;

		public void startAnimation()
		{
		}
		/// <summary>
		/// The first call, while the shown value is still 0, jumps straight to the target. Later
		/// calls spread the change over 10 steps. For example, shown 100 and target 150 give an
		/// increment of 5 per step.
		/// </summary>
		void startGemLabelAnimation()
		{
			if (_showGemCount == 0)
			{
				_targetShowGemCount = mainData.getTotalGem;
				_showGemCount = _targetShowGemCount;
				return;
			}

			_currentGemCount = 0;
			_gemCount = 10;
			_targetShowGemCount = mainData.getTotalGem;
			_increaseShowGemCount = (_targetShowGemCount - _showGemCount) / _gemCount;
		}
		/// <summary>
		/// Same stepping as the gem version, but it also writes the label and pulses its scale to
		/// 1.3 over 0.1 s, then back to 1 over 4/30 s. A shown value of exactly 0 always snaps
		/// instead of animating.
		/// </summary>
		void startGoldLabelAnimation()
		{
			if (_showGoldCount == 0)
			{
				_targetShowGoldCount = mainData.getTotalGold;
				_showGoldCount = _targetShowGoldCount;
				topNode.goldCountLabel.text = string.Format(GoldShowString, ObjectConvert.toMPString(_showGoldCount));
				return;
			}

			_currentGoldCount = 0;
			_goldCount = 10;
			_targetShowGoldCount = mainData.getTotalGold;
			_increaseShowGoldCount = (_targetShowGoldCount - _showGoldCount) / _goldCount;

			var sequence = FairyGUIAction.CreateSequence(topNode.goldCountLabel);
			sequence.Append(FairyGUI.GObjectConvert.DoTweenScale(topNode.goldCountLabel, Vector2.one * 1.3f, 0.1f));
			sequence.Append(FairyGUI.GObjectConvert.DoTweenScale(topNode.goldCountLabel, Vector2.one * 1f, 4f / 30f));
		}

		/// <summary>
		/// Runs once per frame from lateUpdate. Steps count frames, not time, so a 10-step
		/// animation lasts 10 frames whatever the frame rate.
		/// </summary>
		void lateUpdateAnimation(float dt)
		{
			lateUpdateGoldAnimation();
			lateUpdateGemAnimation();
		}
		void lateUpdateGoldAnimation()
		{
			// Does nothing when the steps are used up, or while StopReloadResourceGoldUI is set.
			// While the flag is set the counter does not advance, so the remaining steps resume
			// once it is cleared.
			if (_currentGoldCount >= _goldCount || StopReloadResourceGoldUI)
			{
				return;
			}
			_currentGoldCount += 1;
			// The last step assigns the target exactly, so rounding error from repeated adds never
			// remains. For example, 10 adds of 0.1 may not sum to exactly 1.
			if (_currentGoldCount >= _goldCount)
			{
				_showGoldCount = _targetShowGoldCount;
			}
			else
			{
				_showGoldCount += _increaseShowGoldCount;
			}
			topNode.goldCountLabel.text = string.Format(GoldShowString, ObjectConvert.toMPString(_showGoldCount));
		}
		/// <summary>
		/// Advances the gem value with the same frame-based stepping and stop flag as the gold
		/// version.
		/// </summary>
		void lateUpdateGemAnimation()
		{
			if (_currentGemCount >= _gemCount || StopReloadResourceGemUI)
			{
				return;
			}
			_currentGemCount += 1;
			if (_currentGemCount >= _gemCount)
			{
				_showGemCount = _targetShowGemCount;
			}
			else
			{
				_showGemCount += _increaseShowGemCount;
			}
		}

		public void startGourmetAnimation(ResourceMultipleData multipleData)
		{
		}

		void stopGourmetAnimation(ResourceMultipleData multipleData)
		{
		}
		void GourmetGoldSaEvent(TrackEntry trackEntry, Spine.Event e)
		{
		}

		/// <summary>
		/// Finds the gold label's centre in GRoot coordinates and places the spine effect there. It
		/// moves the label's graphics to sorting layer "21" and the effect to "30" for the effect's
		/// duration, then restores the label's sorting layer. The scale pulse runs 3 times
		/// alongside.
		/// </summary>
		public void runGoldAnimation()
		{
			GTextField node = topNode.goldCountLabel;
			Vector2 center = node.xy + node.size * 0.5f;
			center = node.parent.TransformPoint(center, GRoot.inst);

			var sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_417", 2f, null, false);
			GRoot.inst.AddChild(sa.graph);
			Common.ChangeGraphicsLayer(node.displayObject, "21");
			sa.meshRenderer.sortingLayerName = "30";

			sa.graph.xy = center;
			// The returned duration sets the interval of the sequence that restores the label's
			// layer.
			float showTime = sa.runRemoveActionByAnimation("ui1", true);
			var sequence = FairyGUIAction.CreateSequence(topNode.goldCountLabel);
			sequence.AppendInterval(showTime);
			sequence.AppendCallback(() =>
				{
					Common.ChangeGraphicsLayer(node.displayObject, NGraphics.sortingLayer);
				}
			);

			var sequence2 = FairyGUIAction.CreateSequence(topNode.goldCountLabel);
			sequence2.Append(FairyGUI.GObjectConvert.DoTweenScale(topNode.goldCountLabel, Vector2.one * 1.3f, 0.1f));
			sequence2.Append(FairyGUI.GObjectConvert.DoTweenScale(topNode.goldCountLabel, Vector2.one * 1f, 4f / 30f));
			sequence2.SetLoops(3);
		}

		public void runGemAnimation(GComponent gemNode = null, float angle = 30)
		{

		}
		#endregion

		#region Menu

		/// <summary>
		/// Must run after startData and after ConstructFromXML, because it uses cellList and the
		/// rebuild reads mainData.showBuoyDatas. The list is created before the first rebuild,
		/// which clears it.
		/// </summary>
		void startMenu()
		{
			cellList.itemProvider = cellItemProvider;
			cellList.itemRenderer = cellItemRenderer;
			cellList.onClickItem.Add(cellClickItemEvent);

			noticeCenter.Register("BuyProductResult", this, (msg) =>
			{
				BuyShopProduct(msg);
			});
			noticeCenter.Register("PurchaseInitialized", this, (msg) =>
			{
				PurchaseInitialized(msg);
			});
			noticeCenter.Register("PurchaseFailed", this, (msg) =>
			{
				PurchaseFailed(msg);
			});
			_menuCellList = new List<MenuUIData>();
			lateUpdateMenuUI();
		}
		/// <summary>
		/// Removes the three purchase registrations made in startMenu and drops the list. OnDestroy
		/// removes the GameUpdate timer before this, so no later menu rebuild reaches the null
		/// list.
		/// </summary>
		void stopMenu()
		{
			noticeCenter.RemoveRegister("BuyProductResult", this, null);
			noticeCenter.RemoveRegister("PurchaseInitialized", this, null);
			noticeCenter.RemoveRegister("PurchaseFailed", this, null);
			_menuCellList = null;
		}
		/// <summary>
		/// Queues a menu rebuild (UI id 12), which runs on the next lateUpdateUI.
		/// </summary>
		private void PurchaseInitialized(NotificationMessage msg)
		{
			addUpdateUI(12);
		}
		/// <summary>
		/// Expects the Product in msg.Source and a boxed PurchaseFailureReason in UserInfo. The
		/// cast throws if UserInfo holds another type. An alert is shown for every reason except
		/// PurchasingUnavailable and UserCancelled.
		/// </summary>
		private void PurchaseFailed(NotificationMessage msg)
		{
			Product product = msg.Source as Product;
			if (product == null)
			{
				Debug.Log("Product is Null!!!");
				return;
			}
			PurchaseFailureReason reason = (PurchaseFailureReason)msg.UserInfo;
			if (reason != PurchaseFailureReason.PurchasingUnavailable && reason != PurchaseFailureReason.UserCancelled)
			{
				CommonUI.SimpleAlertWindow simpleAlertWindow = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
				SingletonData<PopupManager>.Instance.ShowWindow(simpleAlertWindow);
			}
		}
		/// <summary>
		/// For "removeAds", the menu is rebuilt and a transaction window shown only when IAPManager
		/// reports at least one verified IAP record. After the rebuild, the RemoveAd cell is left
		/// out if adsRemoved is now true.
		/// </summary>
		private void BuyShopProduct(NotificationMessage msg)
		{
			ShopProductConfig productConfig = msg.UserInfo as ShopProductConfig;
			if (productConfig == null)
			{
				Debug.Log("Product Data is Null!!!");
				return;
			}
			if (productConfig.Type == "resourceGem")
			{
			}
			else if (productConfig.Type == "removeAds")
			{
				Debug.Log($"购买 removeAds");
				List<IAPData> iapDatas = SingletonData<IAPManager>.Instance.GetVerifiedIAPData();
				Debug.Log($"购买 removeAds iapDatas {iapDatas}");
				if (iapDatas != null && iapDatas.Count > 0)
				{
					addUpdateUI(12);
					IAPTransactionWindow window = new IAPTransactionWindow();
					SingletonData<PopupManager>.Instance.ShowWindow(window);
				}
			}
		}

		/// <summary>
		/// Set by onUnlockBuoyEvent and consumed by the next menu rebuild, which scrolls to the new
		/// buoy and clears the flag.
		/// </summary>
		List<MenuUIData> _menuCellList;
		bool _moveBuoyItem = false;
		/// <summary>
		/// Order: ChangeScene, FishSpeed, FishOutput, one cell per shown buoy, then RemoveAd only
		/// while ads are not removed. moveIndex counts from the end to the last buoy. With 2 buoys
		/// and ads not removed there are 6 items, and moveIndex 2 selects objs[4], the second buoy.
		/// </summary>
		void lateUpdateMenuUI()
		{
			_menuCellList.Clear();

			MenuUIData menuUIData0 = new MenuUIData();
			menuUIData0.type = MenuCellNodeType.ChangeScene;
			_menuCellList.Add(menuUIData0);

			MenuUIData menuUIData1 = new MenuUIData();
			menuUIData1.type = MenuCellNodeType.FishSpeed;
			_menuCellList.Add(menuUIData1);

			MenuUIData menuUIData2 = new MenuUIData();
			menuUIData2.type = MenuCellNodeType.FishOutput;
			_menuCellList.Add(menuUIData2);

			List<BuoyData> buoyDatas = mainData.showBuoyDatas;
			foreach (BuoyData buoyData in buoyDatas)
			{
				MenuUIData menuUIData = new MenuUIData();
				menuUIData.type = MenuCellNodeType.Buoy;
				menuUIData.buoyData = buoyData;
				_menuCellList.Add(menuUIData);
			}

			int moveIndex = 1;
			if (DataHandler<ShopDataHandler>.Instance.adsRemoved)
			{
				moveIndex = 1;
			}
			else
			{
				moveIndex = 2;
				MenuUIData menuUIData6 = new MenuUIData();
				menuUIData6.type = MenuCellNodeType.RemoveAd;
				_menuCellList.Add(menuUIData6);
			}

			// Setting numItems makes FairyGUI call cellItemRenderer for each index, so
			// _menuCellList must be complete before this line.
			cellList.numItems = _menuCellList.Count;
			if (_moveBuoyItem)
			{
				_moveBuoyItem = false;
				GObject[] objs = cellList.GetChildren();
				GObject obj = objs[objs.Length - moveIndex];
				cellList.scrollPane.ScrollToView(obj, true);
			}
		}
		/// <summary>
		/// Every index uses the same resource URL. The cell's content is chosen per type in
		/// cellItemRenderer.
		/// </summary>
		string cellItemProvider(int index)
		{
			return "ui://i5c3g3lslv78tadiya";
		}
		/// <summary>
		/// The cast relies on the provider URL producing a MenuCellNode. Each type calls a matching
		/// reload method with mainData. The RemoveAd cell looks up the "removeAds" shop config each
		/// time it renders.
		/// </summary>
		void cellItemRenderer(int index, GObject obj)
		{
			MenuCellNode cell = (MenuCellNode)obj;
			MenuUIData uiData = _menuCellList[index];
			if (uiData.type == MenuCellNodeType.ChangeScene)
			{
				cell.reloadChangeSceneData(mainData);
			}
			else if (uiData.type == MenuCellNodeType.FishSpeed)
			{
				cell.reloadFishSpeedData(mainData.fishData, mainData);
			}
			else if (uiData.type == MenuCellNodeType.FishOutput)
			{
				cell.reloadFishOutputData(mainData.fishData, mainData);
			}
			else if (uiData.type == MenuCellNodeType.RemoveAd)
			{
				ShopProductConfig productConfig = DataHandler<ShopDataHandler>.Instance.GetShopProductConfig("removeAds");
				cell.reloadRemoveAdData(productConfig, mainData);
			}
			else if (uiData.type == MenuCellNodeType.Buoy)
			{
				cell.reloadBuoyData(uiData.buoyData, mainData);
			}
		}
		/// <summary>
		/// context.data is the clicked item; clicks on anything that is not a MenuCellNode are
		/// ignored.
		/// </summary>
		void cellClickItemEvent(EventContext context)
		{
			MenuCellNode cell = context.data as MenuCellNode;
			if (cell != null)
			{
				cell.buttonEvent();
			}
		}
		#endregion

		#region Buttons
		/// <summary>
		/// The test button is visible only when CommonConfig.supportTestTool is set, and
		/// testBtnEvent checks the flag again before opening the window.
		/// </summary>
		void startButton()
		{
			testButton.onClick.Add(testBtnEvent);
			testButton.visible = CommonConfig.supportTestTool;

			topNode.levelUpBtn.onClick.Add(levelupBtnEvent);
			topNode.settingBtn.onClick.Add(settingBtnEvent);
		}
		void stopButton()
		{
		}
		void settingBtnEvent()
		{
			SettingWindow window = new SettingWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}
		void testBtnEvent()
		{
			if (CommonConfig.supportTestTool)
			{
				TestWindow window = new TestWindow();
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
		}
		void levelupBtnEvent()
		{
			LevelUpWindow window = new LevelUpWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}
		#endregion

		#region Data
		public EducationData mainData { get; private set; }

		/// <summary>
		/// Screen width divided into five meters; a width of 1000 gives 200 units per meter.
		/// </summary>
		public float meter
		{
			get
			{
				return width / 5f;
			}
		}

		/// <summary>
		/// Creates the data model with a back reference to this node, preloads it and subscribes
		/// every handler. It must precede startUI and startMenu, which read mainData.
		/// </summary>
		void startData()
		{
			mainData = new EducationData();
			mainData.mainNode = this;
			mainData.preload();
			mainData.changeResourceEvent += onChangeResource;
			mainData.changeUserDataEvent += onChangeUserData;
			mainData.changeLevelEvent += onChangeLevelEvent;

			mainData.expireChangeEvent += onExpireChangeEvent;
			mainData.expireOverEvent += onExpireOverEvent;
			mainData.unlockBuoyEvent += onUnlockBuoyEvent;
			mainData.upgradeBuoyEvent += onUpgradeBuoyEvent;

			mainData.prepareAppearAdProp += onPrepareAppearAdProp;
			mainData.disappearAdProp += onDisappearAdProp;
			mainData.multipleOutputEvent += multipleOutputEvent;

			mainData.expChangeEvent += expChangeEvent;

			DataHandler<EventDataHandler>.Instance.updateOfflineDuration(mainData.currentEventData);
		}
		/// <summary>
		/// Runs last in Awake, so the UI, rules, units and menu already exist when preloadOver and
		/// updateResourceStatus run.
		/// </summary>
		void startDataOver()
		{
			mainData.preloadOver(SingletonData<SettingManager>.Instance.firstLogin);

			mainData.updateResourceStatus();
		}
		void stopData()
		{
			mainData.stop();
		}
		/// <summary>
		/// Resource id 1 is gold and 2 is gem; the UI ids they queue are 2 and 3. Other ids are
		/// ignored.
		/// </summary>
		void onChangeResource(int id)
		{
			if (id == 1)
			{
				updateResourceGoldUI();
			}
			else if (id == 2)
			{
				updateResourceGemUI();
			}
		}

		void onChangeUserData()
		{
			updateLvUI();
		}
		/// <summary>
		/// The level view is refreshed at once, while the menu rebuild is queued for lateUpdateUI.
		/// </summary>
		void onChangeLevelEvent(int level)
		{
			updateLevelView();
			updateMenuUI();
		}
		/// <summary>
		/// Type 2 is read from multipleSpeedupData and drives both the speedup effect and the top
		/// view; type 1 is read from multipleOutputData. Both queue a menu rebuild.
		/// onExpireOverEvent below does exactly the same.
		/// </summary>
		void onExpireChangeEvent(ResourceMultipleData multipleData)
		{
			if (multipleData.type == 2)
			{
				playSpeedupAni(!mainData.multipleSpeedupData.isExpired);
				topNode.speedupingShowView(!mainData.multipleSpeedupData.isExpired);
				addUpdateUI(12);
			}
			else if (multipleData.type == 1)
			{
				topNode.outputShowView(!mainData.multipleOutputData.isExpired);
				addUpdateUI(12);
			}
		}
		void onExpireOverEvent(ResourceMultipleData multipleData)
		{
			if (multipleData.type == 2)
			{
				playSpeedupAni(!mainData.multipleSpeedupData.isExpired);
				topNode.speedupingShowView(!mainData.multipleSpeedupData.isExpired);
				addUpdateUI(12);
			}
			else if (multipleData.type == 1)
			{
				topNode.outputShowView(!mainData.multipleOutputData.isExpired);
				addUpdateUI(12);
			}
		}
		/// <summary>
		/// The flag is set before the rebuild is queued, so that rebuild scrolls to the new buoy.
		/// The buoy unit itself is created at once.
		/// </summary>
		void onUnlockBuoyEvent(BuoyData buoyData)
		{
			_moveBuoyItem = true;
			updateMenuUI();
			unitMgr.createBuoy(buoyData);
		}
		void onUpgradeBuoyEvent(BuoyData buoyData)
		{
		}
		/// <summary>
		/// Prop id 2 toggles the speedup view and id 3 the add-gold prop view. onDisappearAdProp
		/// hides the same views.
		/// </summary>
		void onPrepareAppearAdProp(AdPropConfig config)
		{
			if (config.id == 1)
			{
			}
			else if (config.id == 2)
			{
				topNode.speedupShowView(true);
			}
			else if (config.id == 3)
			{
				topNode.AddGoldAdPropShow(true);
			}
		}
		void onDisappearAdProp(AdPropConfig config)
		{
			if (config.id == 1)
			{
			}
			else if (config.id == 2)
			{
				topNode.speedupShowView(false);
			}
			else if (config.id == 3)
			{
				topNode.AddGoldAdPropShow(false);
			}
		}

		void multipleOutputEvent()
		{
			addUpdateUI(12);
		}
		#endregion

		#region Over
		public void startEntrance()
		{
			SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
		}
		#endregion

		public EducationAdapterNode parentNode;

		public EducationNode()
        {

        }

        /// <summary>
        /// FairyGUI builds the children (via ConstructFromXML) inside the base call, so Awake runs
        /// with all component fields assigned.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Common.PropertyTestLog("Profile EducationNode base ConstructFromResource ");
            Awake();
        }

        /// <summary>
        /// Only logs and disposes the base; subsystem teardown happens in OnDestroy, which must be
        /// called separately.
        /// </summary>
        public override void Dispose()
        {
            Debug.Log("EducationNode Dispose");
            base.Dispose();
        }

        /// <summary>
        /// Points at the most recently constructed node. Awake overwrites it and OnDestroy sets it
        /// to null.
        /// </summary>
        public static EducationNode Instance;
        /// <summary>
        /// The order matters: startRule comes before the status assignment because the setter calls
        /// ruleMgr.updateStatus, and startData comes before startUI, startMenu and startDataOver.
        /// Ending with the timer means GameUpdate never runs on a partly built node.
        /// </summary>
        void Awake()
        {
            Instance = this;
            Global.Instance.OnFocus += OnApplicationFocus;
            this.onAddedToStage.Add(AddedToStage);
            this.onRemovedFromStage.Add(RemovedFromStage);
            startNotification();
            startAds();
            startStack();
            startData();
            startUI();
            startRule();
            startUnit();
            startButton();
            startMenu();
            startSwipe();
            startDataOver();
            status = GameStatus.Prepare;
            FairyGUI.Timers.inst.AddUpdate(GameUpdate);
        }
        public void start()
        {
            startEntrance();
        }


        /// <summary>
        /// On first login, notifications are registered only once per device, tracked by a
        /// user-defaults flag, while HandleLogin runs on every first-login stage entry. checkPopup
        /// runs on every entry.
        /// </summary>
        private void AddedToStage()
        {
            Debug.Log("AddedToStage");
            if (SingletonData<SettingManager>.Instance.firstLogin)
            {
                string registerKey = "RegisterNotifcation";
                bool registerNotifcation = Common.BoolFromUserDefaults(registerKey);
                if (!registerNotifcation)
                {
                    SingletonData<NotificationManager>.Instance.Register();
                    Common.SetBoolToUserDefaults(true, registerKey);
                }
                SingletonData<NotificationManager>.Instance.HandleLogin();
            }
            mainData.checkPopup();
        }

        private void RemovedFromStage()
        {

        }

        /// <summary>
        /// Runs only once, because the status check makes a second call return early. The timer is
        /// removed first so no frame runs against stopped subsystems. Setting Over notifies ruleMgr
        /// and calls overGame before the stop methods run.
        /// </summary>
        public void OnDestroy()
        {
			if (status == GameStatus.Over)
			{
				return;
			}
			FairyGUI.Timers.inst.Remove(GameUpdate);
			status = GameStatus.Over;

			this.stopUI();
			this.stopButton();
			this.stopUnit();
			this.stopRule();
			this.stopData();
			this.stopNotification();
			this.stopAds();
			this.stopStack();
			this.stopMenu();
			this.stopSwipe();

			this.onAddedToStage.Remove(AddedToStage);
			this.onRemovedFromStage.Remove(RemovedFromStage);
			Global.Instance.OnFocus -= OnApplicationFocus;
			Instance = null;
			Debug.Log("EducationNode OnDestroy");
        }

		void playShopSFX()
		{
			GameSoundManager.playSFX(CommonDefine.ShopBGMSFX, 1);
		}
		/// <summary>
		/// Only losing focus acts: it schedules the login notification if notifications are
		/// allowed.
		/// </summary>
		void OnApplicationFocus(bool focusStatus)
		{
			if (!focusStatus)
			{
				if (SingletonData<NotificationManager>.Instance.GetNotificationsAllowed())
				{
					SingletonData<NotificationManager>.Instance.ScheduleLogin();
				}
			}
		}


		public NotificationCenter noticeCenter
		{
			get
			{
				return NotificationCenter.Default;
			}
		}

		void startNotification()
		{
			NotificationCenter.Default.Register("UpdateSubscriptionExpireTime", this, msg =>
			{
			});
		}

		/// <summary>
		/// Also removes by name the one subscription made in startNotification.
		/// </summary>
		void stopNotification()
		{
			this.noticeCenter.RemoveRegister(this);
			NotificationCenter.Default.RemoveRegister("UpdateSubscriptionExpireTime", this, null);
		}
		/// <summary>
		/// NO_ERROR shows nothing. Other codes become a localization key from their numeric value;
		/// a code of 5 looks up "ServerErrorKey5".
		/// </summary>
		public void showNoticeInformationNodeByErrorCode(ServerErrorCode errorCode, bool post = false)
		{
			if (errorCode == ServerErrorCode.NO_ERROR)
			{
				return;
			}
			string titleKey = string.Format("ServerErrorKey{0}", ObjectConvert.toInt(errorCode));
			this.showNoticeInformationNodeByString(Common.LocalizedStringForKey(titleKey), post);
		}
		/// <summary>
		/// The title is first measured with both-axis auto size. If wider than NotificationInfoW,
		/// the label switches to height auto size at that fixed width and the text is set again so
		/// it wraps. The node is not touchable, so it never blocks input. After the animation it is
		/// removed if still attached, and post sends "Guide8CheckNotification".
		/// </summary>
		public void showNoticeInformationNodeByString(string title, bool post = false)
		{
			NoticeInformationNode node = NoticeInformationNode.CreateInstance();
			GRoot.inst.AddChild(node);
			node.Center();
			node.infoNode.titleLabel.autoSize = AutoSizeType.Both;
			node.infoNode.titleLabel.text = title;
			node.playAni.invalidateBatchingEveryFrame = true;

			node.touchable = false;
			Common.ChangeGraphicsLayer(node.displayObject, "30");
			if (node.infoNode.actualWidth > EducationNode.NotificationInfoW)
			{
				node.infoNode.titleLabel.autoSize = AutoSizeType.Height;
				node.infoNode.titleLabel.width = EducationNode.NotificationInfoW;
				node.infoNode.titleLabel.text = title;
			}
			node.SetSize(node.infoNode.actualWidth, node.infoNode.actualHeight);

			node.playAni.Play(() =>
			{
				if (node.parent != null && node.parent.displayObject != null && node.displayObject != null)
				{
					GRoot.inst.RemoveChild(node, true);
				}
				if (post)
				{
					noticeCenter.Post("Guide8CheckNotification");
				}
			});
		}
		/// <summary>
		/// Offline check throttle: delta time builds up in _curCheckDelay and the check runs once
		/// every 0.5 s.
		/// </summary>
		float _curCheckDelay = 0;
		float _checkDelay = 0.5f;

		/// <summary>
		/// Skipped while the global loading node is visible. When offline gold and its key are both
		/// positive, the offline reward popup is added and the popup queue triggered.
		/// </summary>
		void checkOfflineStatus(float dt)
		{
			_curCheckDelay += dt;
			if (_curCheckDelay < _checkDelay)
			{
				return;
			}

			_curCheckDelay = 0;

			if (Global.Instance != null && Global.Instance.loadingNode != null)
			{
				if (Global.Instance.loadingNode.visible)
				{
					return;
				}
			}

			double resourceGold = DataHandler<OfflineDataHandler>.Instance.offlineAddGold;
			int resourceKey = DataHandler<OfflineDataHandler>.Instance.resourceGoldKey;
			if (resourceGold > 0 && resourceKey > 0)
			{
				SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.OfflineRewardNode);
				SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
			}
		}

		public void rebirthReloadView()
		{

        }

		public RuleManager ruleMgr { get; private set; }

		/// <summary>
		/// Each name in the array is resolved to a type, instantiated through the DataUtils
		/// activator and added to ruleMgr; an empty array adds no rules.
		/// </summary>
		void startRule()
		{
			ruleMgr = new RuleManager();
			ruleMgr.mainNode = this;
			string[] skillStrList = new string[] {
			};
			foreach (string skillStr in skillStrList)
			{
				Type skillType = DataUtils.getType(skillStr);
				Rule skill = SingletonData<DataUtils>.Instance.getSkillActivator<Rule>(skillType, null);
				ruleMgr.addRule(skill);
			}
		}
		void stopRule()
		{
			ruleMgr.stop();
		}

		/// <summary>
		/// Children start 0.1 s apart in child order: 0, 0.1, 0.2 and so on. Play(-1, …) repeats
		/// each transition without end. Children that are not SpeedupEftNode are skipped and take
		/// no delay slot.
		/// </summary>
		public void playSpeedupAni(bool show)
		{
			speedupEftNode.visible = show;
			if (show)
			{
				float delayTime = 0;
				foreach (GObject node in speedupEftNode.GetChildren())
				{
					SpeedupEftNode obj = node as SpeedupEftNode;
					if (obj != null)
					{
						obj.ani.Stop();
						obj.ani.Play(-1, delayTime, null);
						delayTime += 0.1f;
					}
				}
			}
		}

		/// <summary>
		/// Object pools, one stack per GObjectStack index from 0 to GObjectStack.Max - 1.
		/// startStack must run before any push or pop.
		/// </summary>
		Stack<GObject>[] _gObjectStacks;

		void startStack()
		{
			_gObjectStacks = new Stack<GObject>[GObjectStack.Max];
			for (int i = 0; i < GObjectStack.Max; ++i)
			{
				_gObjectStacks[i] = new Stack<GObject>();
			}
		}
		/// <summary>
		/// Disposes every pooled object and empties each stack during OnDestroy.
		/// </summary>
		void stopStack()
		{
			foreach (Stack<GObject> stack in _gObjectStacks)
			{
				foreach (GObject obj in stack)
				{
					obj.Dispose();
				}
				stack.Clear();
			}
		}
		public void pushFishNode(GObject foodNode)
		{
			pushGObject(foodNode, GObjectStack.FishNode);
		}
		/// <summary>
		/// Reuses a pooled node refreshed with uiData, or creates one when the pool is empty. The
		/// cast needs every object pushed to this stack to be a FishNode.
		/// </summary>
		public FishNode popFishNode(FishUIData uiData)
		{
			Stack<GObject> stack = getStack(GObjectStack.FishNode);
			if (stack.Count <= 0)
			{
				return FishNode.CreateInstance(uiData, true);
			}
			else
			{
				var foodNode = (FishNode)stack.Pop();
				foodNode.updateByUIData(uiData);
				return foodNode;
			}
		}

		public void pushGoldDropNode(GObject goldDropNode)
		{
			pushGObject(goldDropNode, GObjectStack.GoldDropNode);
		}
		/// <summary>
		/// Pooled drop nodes come back as they were pushed; the caller resets any state.
		/// </summary>
		public GoldDropNode popGoldDropNode()
		{
			Stack<GObject> stack = getStack(GObjectStack.GoldDropNode);
			if (stack.Count <= 0)
			{
				return GoldDropNode.CreateInstance();
			}
			else
			{
				var foodNode = (GoldDropNode)stack.Pop();
				return foodNode;
			}
		}

		/// <summary>
		/// Disposed objects are not pooled. Pooled objects have their Unity transform moved under
		/// the Global object's transform. The index must be below GObjectStack.Max.
		/// </summary>
		public void pushGObject(GObject o, int index)
		{
			if (o.isDisposed || o.displayObject.isDisposed)
			{
				return;
			}
			Stack<GObject> stack = _gObjectStacks[index];
			stack.Push(o);
			if (Global.Instance.gameObject != null)
			{
				ToolSet.SetParent(o.displayObject.cachedTransform, Global.Instance.gameObject.transform);
			}
		}
		public Stack<GObject> getStack(int index)
		{
			return _gObjectStacks[index];
		}

		GameStatus _status;
		/// <summary>
		/// Assigning the current value does nothing, so each transition notifies ruleMgr and runs
		/// its hook only once.
		/// </summary>
		public GameStatus status
		{
			get
			{
				return _status;
			}
			set
			{
				if (_status == value)
				{
					return;
				}
				_status = value;

				ruleMgr.updateStatus(_status);
				if (_status == GameStatus.Start)
				{
					startGame();
				}
				else if (_status == GameStatus.Progress)
				{
					progressGame();
				}
				else if (_status == GameStatus.Stop)
				{
					stopGame();
				}
				else if (_status == GameStatus.Over)
				{
					overGame();
				}
			}
		}

		void startGame()
		{
		}

		void progressGame()
		{
		}

		void stopGame()
		{
		}

		void overGame()
		{
		}
		void battleBegin()
		{
			status = GameStatus.Start;
		}

		/// <summary>
		/// Uses Unity's Time.deltaTime as the step. Data and units update before the UI reads them
		/// in lateUpdate, and the offline check runs last.
		/// </summary>
		void GameUpdate(object param = null)
		{
			float dt = Time.deltaTime;
			update(dt);
			lateUpdate(dt);
			checkOfflineStatus(dt);
		}
        /// <summary>
        /// The status machine moves Prepare to Start on the first frame and Start to Progress on
        /// the next; from then on progressUpdate runs every frame.
        /// </summary>
        void update(float dt)
        {
			mainData.update(dt);
			unitMgr.update(dt);
			ruleMgr.update(dt);

			if (_status == GameStatus.Prepare)
            {
				battleBegin();
			}
			else if (_status == GameStatus.Start)
            {
				startUpdate(dt);
			}
			else if (_status == GameStatus.Progress)
            {
				progressUpdate(dt);
			}
			else if (_status == GameStatus.Stop)
            {
				stopUpdate(dt);
			}
			else if (_status == GameStatus.Over)
            {
				overUpdate(dt);
			}
		}

		void lateUpdate(float dt)
		{
			mainData.lateUpdate(dt);
			lateUpdateUI(dt);
			lateUpdateAnimation(dt);
			lateUpdateAds(dt);
		}

		void startUpdate(float dt)
		{
			status = GameStatus.Progress;
		}
		void progressUpdate(float dt)
		{
			// The running guide's step moves every frame; pending guides are checked in Order while
			// none runs and no popup shows.
			GuideDataHandler guideHandler = DataHandler<GuideDataHandler>.Instance;
			guideHandler.UpdateGuideStepStatus();
			foreach (GuideData guideData in guideHandler.GuideDataList.ToArray)
			{
				// Checked again before each guide, so if a trigger starts a guide or opens a modal
				// window, the remaining guides wait for a later frame.
				if (guideHandler.IsGuiding || GRoot.inst.hasModalWindow)
				{
					break;
				}
				if (!guideData.Complete)
				{
					guideHandler.CheckGuideTrigger(guideData);
				}
			}
        }
        void stopUpdate(float dt)
        {
        }
        void overUpdate(float dt)
        {
        }


		public GameObject touchObject;
		public TrailRenderer trailRenderer;
		public GameObject trailParticleObject;
		public ParticleSystem trailParticleRenderer;
		/// <summary>
		/// Looks up the scene objects named "TouchObject" and "TouchParticle", so both must exist
		/// in the scene. The trail is enabled, and the particle stays hidden until a swipe begins.
		/// </summary>
		void startSwipe()
		{
			Debug.Log("EducationNode startSwipe");
			swipeGesture = new SwipeGesture(moveNode);
			swipeGesture.onBegin.Add(onBegin);
			swipeGesture.onMove.Add(onMove);
			swipeGesture.onEnd.Add(onEnd);
			touchObject = GameObject.Find("TouchObject");
			trailRenderer = touchObject.GetComponent<TrailRenderer>();
			trailRenderer.enabled = true;

			trailParticleObject = GameObject.Find("TouchParticle");
			trailParticleRenderer = trailParticleObject.GetComponent<ParticleSystem>();
			trailParticleObject.SetActive(false);
		}
		void stopSwipe()
		{
			swipeGesture.onBegin.Remove(onBegin);
			swipeGesture.onMove.Remove(onMove);
			swipeGesture.onEnd.Remove(onEnd);
			swipeGesture = null;
		}

		public SwipeGesture swipeGesture;
		public Vector2 swipePosition;
		public Rect swipeBox;
		public bool swiping = false;
		/// <summary>
		/// Marks swiping, runs a collision check at the touch point, shows the particle, shows the
		/// hand icon only if showShou is set, and tells parentNode when one is set.
		/// </summary>
		void onBegin(EventContext eventContext)
		{
			Debug.Log("swiping onBegin");
			swiping = true;
			updateSwipeBox(eventContext);
			trailParticleObject.SetActive(true);
			shouIconNode.visible = showShou;
			if (parentNode != null)
			{
				parentNode.touchGuideEvent();
			}
		}
		/// <summary>
		/// The touch trail and particle follow the finger in world space. The icon position goes
		/// from screen to GRoot local to this component's root coordinates.
		/// </summary>
		void onMove(EventContext eventContext)
		{
			Debug.Log("swiping onMove");
			updateSwipeBox(eventContext);
			InputEvent evt = (InputEvent)eventContext.inputEvent;
			Vector2 buttonVec = FairyGUIConvert.convertScreenToWorldSpace(moveNode, new Vector2(evt.x, evt.y));
			GameObjectSetter.setPosition(touchObject, buttonVec);
			GameObjectSetter.setPosition(trailParticleObject, buttonVec);

			Vector2 pp = new Vector2(evt.x, evt.y);
			Vector2 pl = GRoot.inst.GlobalToLocal(pp);
			pp = LocalToRoot(pl, GRoot.inst);

			shouIconNode.xy = pp;
			shouIconNode.visible = showShou;
		}
		void onEnd(EventContext eventContext)
		{
			Debug.Log("swiping onEnd");
			swiping = false;
			updateSwipeBox(eventContext);
			trailParticleObject.SetActive(false);
			shouIconNode.visible = false;
		}

		/// <summary>
		/// Converts the touch into worldNode coordinates and builds a 240×240 box centred on it for
		/// fish collision. Touching (500, 300) gives a box spanning 380–620 by 180–420. It runs on
		/// begin, move and end, so the end point is checked too.
		/// </summary>
		void updateSwipeBox(EventContext eventContext)
		{
			var position = new Vector2(eventContext.inputEvent.x, eventContext.inputEvent.y);
			position = swipeGesture.host.GlobalToLocal(position);
			this.swipePosition = swipeGesture.host.TransformPoint(position, worldNode);

			var size = Vector2.one * 120;
			var fullSize = size * 2;

			this.swipeBox = new Rect
			{
				position = this.swipePosition - size,
				size = fullSize
			};
			unitMgr.checkCollisonFish(this.swipeBox);
		}

		public bool showShou;


		/// <summary>
		/// Pending UI refresh ids; values are always 1, so the dictionary works as a set and
		/// repeated requests within one frame collapse into one refresh.
		/// </summary>
		Dictionary<int, int> _uiCounts;
		/// <summary>
		/// Localizes GoldShowString and queues the initial refreshes, which apply on the first
		/// lateUpdateUI. topNode.start receives mainData, so startData must already have run.
		/// </summary>
		void startUI()
		{
			Global.Instance.UpdateLoadingNodeView();

			GoldShowString = Common.LocalizedStringForKey("{0}");
			_uiCounts = new Dictionary<int, int>();
			updateResourceGoldUI();
			updateResourceGemUI();
			updateOutputUI();
			updateLvUI();
			this.updateUserNameUI();
			updateLevelView();
			topNode.start(mainData);
		}
		void stopUI()
		{
		}

		/// <summary>
		/// Ids 2, 3, 1, 5 and 12 have handlers; any other id, including 11 from updateUserNameUI,
		/// reaches the default case and is dropped when the set is cleared.
		/// </summary>
		void lateUpdateUI(float dt)
		{
			if (_uiCounts.Count <= 0)
			{
				return;
			}
			foreach (var kvp in _uiCounts)
			{
				switch (kvp.Key)
				{
					case 2:
						lateUpdateResourceGoldUI();
						break;
					case 3:
						lateUpdateResourceGemUI();
						break;
					case 1:
						lateUpdateOutputUI();
						break;
					case 5:
						lateUpdateLvUI();
						break;
					case 12:
						lateUpdateMenuUI();
						break;
					default:
						break;
				}
			}
			_uiCounts.Clear();
		}


		void addUpdateUI(int ui)
		{
			_uiCounts[ui] = 1;
		}

		public void updateOutputUI()
		{
			addUpdateUI(1);
		}
		public void updateResourceGoldUI()
		{
			addUpdateUI(2);
		}
		public void updateResourceGemUI()
		{
			addUpdateUI(3);
		}
		public void updateLvUI()
		{
			addUpdateUI(5);
		}
		public void updateUserNameUI()
		{
			addUpdateUI(11);
		}
		public void updateMenuUI()
		{
			addUpdateUI(12);
		}
		void lateUpdateResourceGoldUI()
		{
			startGoldLabelAnimation();
		}
		void lateUpdateResourceGemUI()
		{
		}
		void lateUpdateOutputUI()
		{
		}

		void lateUpdateLvUI()
		{
			GameUserData userData = mainData.userData;
			topNode.levelLabel.text = string.Format(Common.LocalizedStringForKey("Lv.{0}"), userData.userLevel);
			topNode.playLevelUpAni(userData.needUpgradeLevel);
		}
		/// <summary>
		/// Sets the bar to exp as a percentage of the amount needed for the current level, capped
		/// at 100. For example, 30 exp of a needed 120 gives 25.
		/// </summary>
		void updateLevelView()
        {
			GameUserData userData = mainData.userData;
			topNode.levelLabel.text = string.Format(Common.LocalizedStringForKey("Lv.{0}"), userData.userLevel);

			topNode.expBarNode.max = userData.getLevelExp(userData.userLevel + 1);
			double percent = 100f * (float)userData.exp / mainData.getNeedExp(userData.userLevel);
			if (percent > 100)
			{
				percent = 100;
			}
			topNode.expBarNode.value = percent;
			topNode.playLevelUpAni(userData.needUpgradeLevel);
		}

		/// <summary>
		/// Does nothing while the bar is full. A gain of 3% of the level's need or more tweens over
		/// 0.3 s, smaller gains over 0.2 s. With a need of 200, gaining 10 is 5%, so 0.3 s.
		/// </summary>
		void expChangeEvent(double addExp)
		{
			if (topNode.expBarNode.value >= 100)
			{
				return;
			}
			GameUserData userData = mainData.userData;
			double levelExp = mainData.getNeedExp(userData.userLevel);

			double curPercent = 100f * (float)userData.exp / levelExp;
			float duration = 0.2f;
			double value = 100 * (addExp / levelExp);
			if (value >= 3)
			{
				duration = 0.3f;
			}
			if (curPercent > 100f)
			{
				curPercent = 100f;
			}
			topNode.expBarNode.TweenValue(curPercent, duration);

		}

		public UnitManager unitMgr { get; private set; }

		/// <summary>
		/// Must run before startSwipe and before any buoy unlock, since both call unitMgr.
		/// </summary>
		void startUnit()
		{
			unitMgr = new UnitManager();
			unitMgr.mainNode = this;
			unitMgr.preloadUnit();
		}
		void stopUnit()
		{
			unitMgr.stop();
		}

		#region Components
		public Controller eventStatus;
		public GComponent bg1;
		public GComponent bg2;
		public GComponent bg3;
		public GComponent bg4;
		public GComponent bg5;
		public GComponent worldNode;
		public GComponent speedupEftNode;
		public GComponent moveNode;
		public TopNode topNode;
		public GButton testButton;
		public GList cellList;
		public GComponent shouIconNode;
		public const string URL = "ui://i5c3g3lsgwnt0";

		/// <summary>
		/// Creates the object from the "EducationUI" package; the cast needs EducationNode
		/// registered as that component's class.
		/// </summary>
		public static EducationNode CreateInstance()
		{
			return (EducationNode)UIPackage.CreateObject("EducationUI", "EducationNode");
		}

		/// <summary>
		/// Child indices follow the package's layout order. Reordering children in the package
		/// breaks these casts.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			eventStatus = GetControllerAt(0);
			bg1 = (GComponent)GetChildAt(0);
			bg2 = (GComponent)GetChildAt(1);
			bg3 = (GComponent)GetChildAt(2);
			bg4 = (GComponent)GetChildAt(3);
			bg5 = (GComponent)GetChildAt(4);
			worldNode = (GComponent)GetChildAt(5);
			speedupEftNode = (GComponent)GetChildAt(6);
			moveNode = (GComponent)GetChildAt(7);
			topNode = (TopNode)GetChildAt(8);
			testButton = (GButton)GetChildAt(9);
			cellList = (GList)GetChildAt(10);
			shouIconNode = (GComponent)GetChildAt(11);
		}
		#endregion

	}
}
