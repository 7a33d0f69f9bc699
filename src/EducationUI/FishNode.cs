/*
 * Drives one sheep display whose status controller picks which of five sheep sub-components is
 * active; every clip and controller property resolves through that choice on each read. Setup
 * selects the page from the current scene name, gathers four clips into _clipList and hooks end
 * handlers on the drop and grow clips. Each play method switches the sheep's status page, restarts
 * one clip while stopping the others, and returns a delay for the caller to wait. A finished grow
 * clip falls back to the hold loop.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
    public partial class FishNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsof13tadiy0";
        public static float SheepStayDelay = 1.0333333f;
        public static float SheepGrowDelay = 3.0333333f;
        public static float SheepGrowStayDelay = 1.7f;
        public static float SheepCutDelay = 1.0333333f; 
        public bool createTipsSa = false; 
        public List<GMovieClip> _clipList;
        /// <summary>
        /// Looked up by name on every read: controller index 0 gives sheepNode1, index 4 gives
        /// sheepNode5. All the controller and clip properties below go through it.
        /// </summary>
        public GComponent sheepNpde
        {
            get
            {
                return GetChild(string.Format("sheepNode{0}", status.selectedIndex + 1)).asCom;
            }
        }

        public Controller sheepController
        {
            get
            {
                return sheepNpde.GetController("status");
            }
        }

        public GMovieClip cutAni
        {
            get
            {
                return sheepNpde.GetChild("cutAni") as GMovieClip;
            }
        }
        
        public GMovieClip growAni1
        {
            get
            {
                return sheepNpde.GetChild("growAni1") as GMovieClip;
            }
        }        
        
        public GMovieClip growAni2
        {
            get
            {
                return sheepNpde.GetChild("growAni2") as GMovieClip;
            }
        }        
        
        public GMovieClip holdAni
        {
            get
            {
                return sheepNpde.GetChild("holdAni") as GMovieClip;
            }
        }        
        
        public GMovieClip dropAni
        {
            get
            {
                return sheepNpde.GetChild("dropAni") as GMovieClip;
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this._clipList = new List<GMovieClip>();
            // The status controller's page names must match scene names for this to pick a sheep
            // node.
            status.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            // dropAni stays out of the list, so playNowAni never stops or rewinds it.
            _clipList.Add(cutAni);
            _clipList.Add(growAni1);
            _clipList.Add(growAni2);
            _clipList.Add(holdAni);
            // Handlers attach to the clips of the sheep node selected at this point; Dispose
            // removes them through the same lookup.
            dropAni.onPlayEnd.Add(onDropPlayEndEvent);
            growAni2.onPlayEnd.Add(onGrowPlayEndEvent);
        }

        public override void Dispose()
        {
            dropAni.onPlayEnd.Remove(onDropPlayEndEvent);
            growAni2.onPlayEnd.Remove(onGrowPlayEndEvent);
            base.Dispose();
        }

        /// <summary>
        /// createTipsSa is set before createExtraParts and the first update so later steps see it;
        /// the new node starts in the hold loop.
        /// </summary>
        public static FishNode CreateInstance(FishUIData uiData,bool createTipsSa = false)
        {
            FishNode _instance = (FishNode)UIPackage.CreateObject("EducationUI", "FishNode");
            _instance.createTipsSa = createTipsSa;
            _instance.createExtraParts();
            _instance.updateByUIData(uiData);
            return _instance;
        }

        private void createExtraParts()
        {
            
        }

        public void updateByUIData(FishUIData uiData)
        {
            playHoldAni();
        }
        public float playCutAni()
        {
            sheepController.selectedPage = "cut";
            playNowAni(cutAni);
            // Arguments are start frame, end frame (-1 for last), repeat count (1 plays once) and
            // stop frame (-1 for the end frame).
            cutAni.SetPlaySettings(0, -1, 1, -1);
            return SheepCutDelay;
        }
        /// <summary>
        /// Returns a fixed 0.6 seconds; when growAni2 finishes, onGrowPlayEndEvent switches back to
        /// the hold loop.
        /// </summary>
        public float playGrowAni()
        {
            sheepController.selectedPage = "grow";
            playNowAni(growAni2);
            growAni2.SetPlaySettings(0, -1, 1, -1);
            return 0.6f;
        }

        public float playGrowHoldAni()
        {
            sheepController.selectedPage = "growHold";
            playNowAni(growAni1);
            // A repeat count of 0 loops until another clip is started.
            growAni1.SetPlaySettings(0, -1, 0, -1);
            return SheepGrowStayDelay;
        }

        public float playHoldAni()
        {
            sheepController.selectedPage = "hold";
            playNowAni(holdAni);
            holdAni.SetPlaySettings(0, -1, 0, -1);
            return SheepStayDelay;
        }

        /// <summary>
        /// Bypasses playNowAni, so it overlays whichever sheep clip is playing; onDropPlayEndEvent
        /// hides it after its single play.
        /// </summary>
        public void playDropAni()
        {
            dropAni.visible = true;
            dropAni.SetPlaySettings(0, -1, 1, -1);
        }

        private void onDropPlayEndEvent()
        {
            dropAni.visible = false;
        }

        private void onGrowPlayEndEvent()
        {
            playHoldAni();
        }

        /// <summary>
        /// Restarts ani from frame 0, then stops and rewinds every other listed clip so one sheep
        /// clip plays at a time; callers apply play settings afterwards.
        /// </summary>
        private void playNowAni(GMovieClip ani)
        {
            ani.frame = 0;
            ani.playing = true;
            foreach (GMovieClip item in _clipList)
            {
                if(item != ani)
                {
                    item.playing = false;
                    item.frame = 0;
                }
            }
        }
    }
}
