/*
 * Wraps an NPC dialog panel from the GuideUI package. It binds a controller, a text child, a graph
 * child and two transitions by index, then plays show-in and show-out transitions guarded by a
 * shown flag. Asking for the state the panel is already in just runs the completion callback at
 * once.
 */
using EducationUI;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace GuideUI {
    public class NpcDialogNode : GComponent {
        /// <summary>
        /// Set before the transition plays, so a second request for the same state during the
        /// animation completes immediately instead of replaying it.
        /// </summary>
        bool _isShowIn = false;

        public Controller aniStatus;
        public NPCTextNode npcTextNode;
        public GGraph npcSaNode;
        public Transition showInAni;
        public Transition showOutAni;
        public const string URL = "ui://8zd6mgzzjzdjw";

        public override void ConstructFromResource() {
            base.ConstructFromResource();
            // base.ConstructFromResource runs ConstructFromXML, so the fields are bound before
            // Awake reads them.
            Awake();
        }

        public override void Dispose() {
            OnDestroy();
            base.Dispose();
        }
        
        private void Awake() {
            aniStatus.selectedIndex = 1;
            showInAni.invalidateBatchingEveryFrame = true;
            showOutAni.invalidateBatchingEveryFrame = true;
        }

        public void ResetView() {
            showInAni.Stop();
            showOutAni.Stop();
            this.aniStatus.selectedIndex = 1;
        }

        public void PlayShowInAni(PlayCompleteCallback onComplete) {
            if (_isShowIn == true) {
                onComplete();
                return;
            }
            _isShowIn = true;
            showInAni.Play(onComplete);
        }

        public void PlayShowOutAni(PlayCompleteCallback onComplete) {
            if (_isShowIn == false) {
                onComplete();
                return;
            }
            _isShowIn = false;
            showOutAni.Play(onComplete);
        }

        private void OnDestroy()
        {
          
        }

        public static NpcDialogNode CreateInstance() {
            return (NpcDialogNode)UIPackage.CreateObject("GuideUI", "NpcDialogNode");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);
            // Binding is by position in the package layout: controller 0, children 0 and 1,
            // transitions 0 and 1, so the casts depend on that order.
            aniStatus = GetControllerAt(0);
            npcTextNode = (NPCTextNode)GetChildAt(0);
            npcSaNode = (GGraph)GetChildAt(1);
            showInAni = GetTransitionAt(0);
            showOutAni = GetTransitionAt(1);
        }
    }
}
