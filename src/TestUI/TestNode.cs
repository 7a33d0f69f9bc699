/*
 * Debug menu: title and method-name pairs are shown in a virtual list, and tapping a row invokes
 * the named private method on this node. Rows map to _actions by index, so the constructor's list
 * order is the menu order. The methods change game data, show popups, toggle debug flags or switch
 * scenes through EducationNode and the managers.
 */
using System;
using System.Collections.Generic;
using EducationUI;
using FairyGUI;
using FairyGUI.Utils;
using GameHTTP;
using GameSDK;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TestUI {
    public class TestNotification {
        public const string CopyUserId = "CopyUserId";
    }
    
    public class TestNode : GComponent {
        public EducationNode eduNode;
        
        /// <summary>
        /// Each entry has a title shown on the row and an action that must be the exact name of a
        /// parameterless method of this class, since it is invoked by name.
        /// </summary>
        private List<Dictionary<string, object>> _actions;

        public GGraph background;
        public TestMAdapterNode adapterNode;
        public const string URL = "ui://szy81fhdqqb0g";

        public TestNode() {
            _actions = new List<Dictionary<string, object>> {
                new Dictionary<string, object> {
                    {"title", "添加金币100000000"},
                    {"action", "testAddGold"}
                },
                new Dictionary<string, object> {
                    {"title", "添加宝石100000000"},
                    {"action", "testAddGem"}
                },
                new Dictionary<string, object> {
                    {"title", "隐藏测试按钮"},
                    {"action", "testTestButton"}
                },
                new Dictionary<string, object> {
                    {"title", "重启游戏"},
                    {"action", "testReloadGame"}
                },
                new Dictionary<string, object> {
                    {"title", "testRequest"},
                    {"action", "testRequest"}
                },
                new Dictionary<string, object> {
                    {"title", "评价提醒"},
                    {"action", "testPopupRateWindow"}
                },
                new Dictionary<string, object> {
                    {"title", "广告"},
                    {"action", "testAds"}
                },
                new Dictionary<string, object> {
                    {"title", "OfflineRewardWindow"},
                    {"action", "popupOfflineRewardWindow"}
                },
                new Dictionary<string, object> {
                    {"title", "测试羊毛价值"},
                    {"action", "testoutput"}
                }, new Dictionary<string, object> {
                    {"title", "解锁所有刀"},
                    {"action", "testunlockAllBuoy"}
                }, new Dictionary<string, object> {
                    {"title", "显示拖动手指"},
                    {"action", "testShowShou"}
                }, new Dictionary<string, object> {
                    {"title", "设置广告道具"},
                    {"action", "testAdProp"}
                },new Dictionary<string, object> {
                    {"title", "显示游戏帧数"},
                    {"action", "TestShowFPS"}
                }, new Dictionary<string, object> {
                    {"title", "切换到区域1"},
                    {"action", "testchangeevent1"}
                },new Dictionary<string, object> {
                    {"title", "切换到区域2"},
                    {"action", "testchangeevent2"}
                },new Dictionary<string, object> {
                    {"title", "切换到区域3"},
                    {"action", "testchangeevent3"}
                },new Dictionary<string, object> {
                    {"title", "切换到区域4"},
                    {"action", "testchangeevent4"}
                },new Dictionary<string, object> {
                    {"title", "切换到区域5"},
                    {"action", "testchangeevent5"}
                }
            };
        }

        public override void ConstructFromResource() {
            base.ConstructFromResource();
            awake();
        }

        public override void Dispose() {
            onGObjectDestroy();
            base.Dispose();
        }

        private void awake() {
            // The renderer is assigned before reload sets numItems, because setting numItems
            // renders rows through it.
            adapterNode.list.itemRenderer = listItemRenderer;
            adapterNode.list.SetVirtual();
            reload();

            eduNode = EducationNode.Instance;
        }

        private void onGObjectDestroy() {
        }
        
        // MARK: reload
        private void reload() {
            adapterNode.versionLabel.text = String.Format("Application version {0}", Application.version);
            // One row per entry, so adding an entry to _actions adds a row.
            adapterNode.list.numItems = _actions.Count;
        }
        private void listItemRenderer(int index, GObject obj) {
            Dictionary<string, object> item = ListConvert.objectValue<Dictionary<string, object>>(this._actions, index);
            TestCellNode cell = (obj as TestCellNode);
            cell.title = DictionaryConvert.stringValue(item, "title", null);
            // Virtual lists recycle cells, so the handler is removed before it is added, leaving
            // one click handler per cell however often it is rendered.
            cell.onClick.Remove(DispatchTouchEvent);
            cell.onClick.Add(DispatchTouchEvent);
        }

        private void DispatchTouchEvent(EventContext context) {
            GButton button = context.sender as GButton;
            // A virtual list reuses a few children for many rows, so the child index is converted
            // to an item index; after scrolling, child 0 may be showing item 10.
            int index = adapterNode.list.ChildIndexToItemIndex(adapterNode.list.GetChildIndex(button));
            Dictionary<string, object> item = _actions[index];
            string action = DictionaryConvert.stringValue(item, "action");
            // For example, the row titled OfflineRewardWindow calls popupOfflineRewardWindow.
            ObjectConvert.invokeMethod(this, action);
        }

        #region 方法
        private void testAddGold() {
            EducationNode.Instance.mainData.outputAddGold(999999984306749440000d, false, true);
        }

        private void testAddGem() {
            EducationNode.Instance.mainData.addGem(100000000);
        }

        private void popupBoostWindow() {
           
        }

        private void testRequest() {
            // Sends a fixed parameter set to Pay/googleIapValidating with error popups turned off.
            HTTPRequest request = new HTTPRequest("Pay", "googleIapValidating", IAPValidatingHandler);
            request.SetParams("userId", 111);
            request.SetParams("device", "android");
            request.SetParams("transactionId", 1234);
            request.SetParams("storeProductId", 12345);
            request.SetParams("price", "123");
            request.SetParams("currency","currency");
            request.SetParams("receiptData", "receiptData");
            request.PopupType = ErrorPopupType.None;
            request.RequestStart();
        }

        private void IAPValidatingHandler(HTTPRequest request, HTTPMessage response) {
        }

        private void testTestButton() {
            // Toggles visibility through alpha: 0 becomes 1, and any other value becomes 0.
            EducationNode.Instance.testButton.alpha = EducationNode.Instance.testButton.alpha == 0f ? 1f : 0f;
        }

        private void testRemoveAdsWindow() {
        }

        private void testReloadGame() {
            // Clears the database, reloads game data, cleans cached settings, then reloads the
            // loading scene.
            ConfigHandler<ModuleManager>.Instance.DropDB();
            ConfigHandler<ModuleManager>.Instance.ReloadGameData();
            SingletonData<SettingManager>.Instance.CleanCacheData();
            SingletonData<PopupManager>.Instance.ReloadLoadingScene();
        }

        private void testNumberChange() {
            var testValue = new List<string> {
                "1000",
                "9999",
                "10000",
                "99999",
                "100000",
                "999999",
                "1000000",
                "9999999",
                "10000000",
                "99999999",
                "100000000",
                "999999999",
                "1000000000",
                "9999999999",
                "10000000000",
                "99999999999",
                "100000000000",
                "999999999999",
                "1000000000000",
                "9999999999999",
                "12345678901234567890123456890",
                "1234567890123456789012345689012345678901234567890123456890123456789012345678901234568901234567890123456789012345689012345678901234567890123456890123456789012345678901234568901234567890123456789012345689012345678901234567890123456890"
            };
            // Logs each sample next to its toMPString form, from four digits up to a very long
            // string.
            foreach (var item in testValue) {
                Debug.Log(string.Format("number {0}=>{1}", item, ObjectConvert.toMPString(item)));
            }
        }
        
        private void testPopupRateWindow() {
            RateWindow rateWindow = new RateWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(rateWindow);
        }
        
        private void testAds() {
            SingletonData<AdsManager>.Instance.ShowRewardedVideoAd(null);
        }

        private void popupOfflineRewardWindow() {
            // Opens the offline reward window with amounts of 100000 and the offline handler's
            // gold resource key.
            OfflineRewardWindow offlineRewardWindow =
                new OfflineRewardWindow(100000, 100000, DataHandler<OfflineDataHandler>.Instance.resourceGoldKey);
            SingletonData<PopupManager>.Instance.ShowWindow(offlineRewardWindow);
            
        }

        private void testoutput() {

            float lever1 = 3;
            float q1 = 1.32f;
            
            for (int i = 1; i <= 100; i++) {
                // Logs value = 3 * 1.32^(i-1) for i from 1 to 100: i=1 gives 3, i=2 about 3.96,
                // i=3 about 5.2272. Because 1.32f is a float, results differ slightly from exact
                // decimals.
                double value = lever1 * Mathd.Pow(q1, i-1);
                Debug.Log(("i " + i+ " value "+ value));
            }
        }
        
        /// <summary>
        /// Calls unlockBuoy for every buoy not yet unlocked (status Lock or Unlocking).
        /// </summary>
        private void testunlockAllBuoy() {
            BuoyData[] buoyDatas = EducationNode.Instance.mainData.buoyDatas;
            foreach (var item in buoyDatas) {
                if (item.status == BuoyStatus.Lock || item.status == BuoyStatus.Unlocking) {
                    EducationNode.Instance.mainData.unlockBuoy(item);
                }
            }
        }
        /// <summary>
        /// Area buttons are offset from event names: area 1 loads main and area N loads event N-1,
        /// so area 3 loads event2.
        /// </summary>
        private void testchangeevent1() {
            testchangeevent("main");
        }
        private void testchangeevent2() {
            testchangeevent("event1");
        }
        private void testchangeevent3() {
            testchangeevent("event2");
        }
        private void testchangeevent4() {
            testchangeevent("event3");
        }
        private void testchangeevent5() {
            testchangeevent("event4");
        }
        private void testchangeevent(string eventName) {
            // Unknown event names do nothing. For a known event, its config key is stored under
            // currentSceneName, the event is unlocked and the education scene reloads with that
            // key.
            EventData eventData = DataHandler<EventDataHandler>.Instance.getEventData(eventName);
            if (eventData != null) {
                Common.SetStringToUserDefaults (eventData.config.Key, "currentSceneName");
                DataHandler<EventDataHandler>.Instance.unlockEventById(eventData.id);
                SingletonData<PopupManager>.Instance.ReloadEducationScene(eventData.config.Key);
            }
         
        }

        private void testShowShou() {
            if (EducationNode.Instance != null) {
                // Nothing happens when no EducationNode exists; otherwise showShou is flipped.
                bool show = EducationNode.Instance.showShou;
                EducationNode.Instance.showShou = !show;
            }
        }

        private void testAdProp() {
            if (EducationNode.Instance == null) {
                return;
            }
            // Calls testAdProp on both the speed-up and the add-gold UI data.
            EducationNode.Instance.mainData.speedupUIData.testAdProp();
            EducationNode.Instance.mainData.addGoldUIData.testAdProp();
        }

        private void TestShowFPS() {
            // Flips the global FPS display flag.
            CommonConfig.canShowFPS = !CommonConfig.canShowFPS;
        }

        #endregion

        public static TestNode CreateInstance() {
            return (TestNode)UIPackage.CreateObject("TestUI", "TestNode");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);
            background = (GGraph)GetChildAt(0);
            // The adapter at child 1 holds the action list and the version label used above.
            adapterNode = (TestMAdapterNode)GetChildAt(1);
        }
    }
}
