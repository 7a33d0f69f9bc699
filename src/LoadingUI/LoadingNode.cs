/*
 * Runs the startup sequence as a per-frame state machine. A LoadingStep value says which stage is
 * current, and a LoadingStepStatus says whether it should begin, is running or has finished.
 * Update, registered in Awake, advances the step when the status is complete and starts it when
 * the status is begin. Stages finish by calling StepComplete, either directly, from the login-end
 * event, from a coroutine or from an alert button. Dispose removes the update, pause and login
 * subscriptions that Awake added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using GameHTTP;
using UnityEngine;
using Random = UnityEngine.Random;

namespace LoadingUI {
    public class LoadingNode : GComponent {
        public const string DeleteVersionCode = "0.0.0";
        public const string hasAgreePrivacyPolicyKey = "hasAgreePrivacyPolicy";
        
        /// <summary>
        /// Current stage, moved forward only by StepIn, one enum value at a time.
        /// </summary>
        private LoadingStep _loadingStep;
        /// <summary>
        /// Begin means run the current step on the next Update, Waiting means it is running, and
        /// Complete means advance on the next Update.
        /// </summary>
        private LoadingStepStatus _loadingStatus;

        public LoadingAdapterNode adapterNode;
        public const string URL = "ui://qzw832siqqb0x";

        protected LoadingStep LoadingStep {
            get => _loadingStep;
            set => _loadingStep = value;
        }

        protected LoadingStepStatus LoadingStatus {
            get => _loadingStatus;
            set => _loadingStatus = value;
        }

        public override void ConstructFromResource() {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose() {
            onGObjectDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            Common.PropertyTestLog("Profile LoadingNode Awake ");
            // With StepNone and Begin, the first Update runs the StepNone case, which completes at
            // once, and the second Update moves to the following step.
            LoadingStatus = LoadingStepStatus.LoadingStepBegin;
            LoadingStep = LoadingStep.StepNone;
            
            // Update is called every frame until onGObjectDestroy removes it.
            Timers.inst.AddUpdate(Update);
            Global.Instance.OnPause += OnApplicationPause;
            DataHandler<UserBaseDataHandler>.Instance.LoginEndEvent += LoginEndEvent;
        }

        private void LoginEndEvent() {
            // Login end counts as completion only while the current step is StepLogin, so a login
            // event at another stage does not skip a step.
            if (_loadingStep == LoadingStep.StepLogin) {
                StepComplete();
            }
        }
     
        private void onGObjectDestroy()
        {
            DataHandler<UserBaseDataHandler>.Instance.LoginEndEvent -= LoginEndEvent;
            Timers.inst.Remove(Update);
            Global.Instance.OnPause -= OnApplicationPause;
        }
        
        protected override void OnUpdate()
        {
            base.OnUpdate();
        }

        private void CheckGuide() {
            if (CommonConfig.canSkipGuide == false) {
                StepComplete();
                return;
            }
            bool isSkipGuide = Common.BoolFromUserDefaults("SkipGuide");
            bool isCompleteAllGuide = DataHandler<GuideDataHandler>.Instance.CheckAllGuideComplete();
            // The prompt appears only when some guide is incomplete and no skip flag is stored.
            // The step stays Waiting until one of the two buttons is pressed.
            if (isCompleteAllGuide == false && isSkipGuide == false) {
                // Confirm stores the skip flag, calls TestCompleteAllGuide and finishes the step.
                // The other button stores the flag and finishes without touching guide progress,
                // so either answer prevents the prompt next time.
                CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow("测试跳过引导", "是否要跳过所有引导!", () => {
                    Common.SetBoolToUserDefaults(true, "SkipGuide");
                    DataHandler<GuideDataHandler>.Instance.TestCompleteAllGuide();
                    StepComplete();
                }, () => {
                    Common.SetBoolToUserDefaults(true, "SkipGuide");
                    StepComplete();
                });
                SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
            }
            else {
                StepComplete();
            }
        }

        private void CheckFacebookFriends() {
            StepComplete();
        }

        private void OnApplicationPause(bool pauseStatus) {
            // Only the pause transition re-enables touch; resuming does nothing here.
            if (pauseStatus) {
                this.touchable = true;
                Common.Log("激活按钮");
            }
        }

        private void StepComplete()
        {
            // Setting Complete is what lets the next Update advance; a step that never calls this
            // leaves loading waiting.
            LoadingStatus = LoadingStepStatus.LoadingStepComplete;

            if (Common.StringFromUserDefaults("userHashId") != string.Empty) {
                this.adapterNode.userIdLabel.text = Common.StringFromUserDefaults("userHashId");
            }
        }

        private void StepIn() {
            LoadingStatus = LoadingStepStatus.LoadingStepBegin;
            // Moves to the next enum value and marks it Begin, so the next Update runs it.
            LoadingStep += 1;
        }
        
        private void DoLoadingStep() {
            Common.PropertyTestLog("Profile LoadingNode DoLoadingStep step: "+ _loadingStep.ToString());
            // StepReplaceScene and StepFinish don't call StepComplete, so the sequence stops
            // advancing at either of them.
            switch (_loadingStep) {
                case LoadingStep.StepNone:
                    StepComplete();
                    break;
                case LoadingStep.StepInitSDK:
                    InitSDK();
                    break;
                case LoadingStep.StepLoadInitAsset:
                    LoadInitAsset();
                    break;
                case LoadingStep.StepShowLabel:
                    ShowLabel();
                    break;
                case LoadingStep.StepCheckLocalData:
                    CheckLocalData();
                    break;
                case LoadingStep.StepLogin:
                    UserLogin();
                    break;
                case LoadingStep.StepCheckGuide:
                    CheckGuide();
                    break;
                case LoadingStep.StepCheckFacebookFriends:
                    CheckFacebookFriends();
                    break;
                case LoadingStep.StepInitScene:
                    StepComplete();
                    break;
                case LoadingStep.StepReplaceScene:
                    ReplaceGameScene();
                    break;
                case LoadingStep.StepFinish:
                    break;
            }
        }

        #region Step 功能实现
        private void InitSDK() {
            CommonConfig.InitServerUrl();
            Common.PropertyTestLog("Profile InitSDK");
            Resources.UnloadUnusedAssets();//冗余资源清除
            Common.PropertyTestLog("Profile UnloadUnusedAssets ");
            SingletonData<SettingManager>.Instance.Awake();
            Common.PropertyTestLog("Profile SettingManager Awake");
            GameSDK.ChannelManager.Instance.InitStatSDK();
            Common.PropertyTestLog("Profile ChannelManager InitStatSDK ");

            Transform trashManObject = SingletonData<FileUtils>.Instance.LoadFromFile<Transform>("TrashManObject.prefab");
            GameObject trashManObjectGo = GameObject.Instantiate(trashManObject).gameObject;
            TrashMan trashMan = trashManObjectGo.GetComponent<TrashMan>();
            Common.PropertyTestLog("Profile trashMan "+ trashMan);
            SingletonData<SettingManager>.Instance.Start();
            Common.PropertyTestLog("Profile SettingManager Start ");
            Global.Instance.SetFullScreenSaScale();
            Global.Instance.adapterIPhoneX();
            StepComplete();
        }

        private void LoadInitAsset() {
            SingletonData<SettingManager>.Instance.AddCommonPackage();
            Global.Instance.CreateNetworkLoadingNode();
            Common.PropertyTestLog("Profile LoadingController CreateNetworkLoadingNode ");
            Global.Instance.CreateLocusAnimationNode();
            Common.PropertyTestLog("Profile LoadingController CreatLocusAnimationNode ");
            StepComplete();
        }
        
        private void ShowLabel() {
            this.adapterNode.versionLabel.text = string.Format("v{0}", Application.version);
            changeTipsLabel();
            Common.PropertyTestLog("Profile LoadingNode changeTipsLabel ");
            StepComplete();
        }

        private void CheckLocalData() {
            // Config loading spans several frames, so it runs as a coroutine that calls
            // StepComplete at the end.
            CoroutineUtils.Instance.StartCoroutine(CorReloadConfig());
        }

        protected IEnumerator CorReloadConfig() {
            // The module manager's config is loaded first, yielding a frame at a time until
            // configLoaded is true, because its moduleConfigs feed the loop below.
            ConfigHandler<ModuleManager>.Instance.LoadConfig();
            while (ConfigHandler<ModuleManager>.Instance.configLoaded == false) {
                yield return null;
            }

            var configHandlers = DictionaryConvert.getValuesList(ConfigHandler<ModuleManager>.Instance.moduleConfigs);
            var configCount = configHandlers.Count;
            // Module configs load strictly one after another: each starts only after the previous
            // one reports configLoaded.
            for (int i = 0; i < configCount; i++) {
                var item = configHandlers[i];
                Debug.Log("item loadConfig: " + item);
                item.LoadConfig();
                while (item.configLoaded == false) {
                    yield return null;
                }
            }

            // The step also waits for the statistics SDK initialised in InitSDK before completing.
            while (GameSDK.ChannelManager.isStatSDKStarted == false) {
                yield return null;
            }
            StepComplete();
        }

        private void UserLogin() {
            // This step completes later through LoginEndEvent, not by a direct StepComplete call.
            DataHandler<UserBaseDataHandler>.Instance.LoginStart();
            // SDK支付相关
            GamePurchasing.IAPManager iapManager = SingletonData<GamePurchasing.IAPManager>.Instance;
            Debug.Log("iapManager init" + iapManager);
            iapManager.Initialize(DataHandler<ShopDataHandler>.Instance.IAPProductConfigs);
        }

        private void ReplaceGameScene() {
            Global.Instance.LoadNewScene(SceneName.Menu);
        }
        #endregion
        
        #region Update
        /// <summary>
        /// Status Waiting matches neither branch, so nothing happens until the running step
        /// completes.
        /// </summary>
        private void Update(object param)
        {
            if (_loadingStatus == LoadingStepStatus.LoadingStepComplete) {
                StepIn();
            }
            else if (_loadingStatus == LoadingStepStatus.LoadingStepBegin) {
                // Status becomes Waiting before the step runs. A step that completes synchronously
                // therefore sets Complete afterwards and is advanced on the next frame rather than
                // restarted.
                LoadingStatus = LoadingStepStatus.LoadingStepWaiting;
                DoLoadingStep();
            }
        }
        #endregion
        
        private void changeTipsLabel()
        {
            
        }

        public static LoadingNode CreateInstance() {
            return (LoadingNode)UIPackage.CreateObject("LoadingUI", "LoadingNode");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);
            adapterNode = (LoadingAdapterNode)GetChildAt(0);
        }
    }
}
