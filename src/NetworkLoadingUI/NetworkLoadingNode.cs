/*
 * Shows a network-loading overlay whose animation appears only after a delay. Setting show to true
 * makes the node visible on the hideAnimation page and schedules a one-shot timer that switches to
 * showAnimation after _delay seconds. Setting it false cancels that timer and hides the node, so a
 * wait shorter than half a second never shows the animation.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace NetworkLoadingUI {
    public class NetworkLoadingNode : GComponent {
        private bool _show = false;

        public Controller status;
        public GGraph background;
        public GMovieClip animation;
        public const string URL = "ui://q0j8thlf9s0s1";

        public bool show {
            get { return _show; }
            set {
                // Assigning the current value again is ignored, so the timer is never scheduled
                // twice.
                if (_show == value)
                    return;
                if (_show == true) {
                    Timers.inst.Remove(ShowAnimation);
                }
                else {
                    // A repeat count of 1 fires ShowAnimation once, 0.5 seconds later.
                    Timers.inst.Add(_delay, 1, ShowAnimation);
                    HideAnimation();
                }

                _show = value;
                base.visible = _show;
            }
        }

        private void ShowAnimation(object param) {
            this.status.selectedPage = "showAnimation";
        }

        private void HideAnimation() {
            this.status.selectedPage = "hideAnimation";
        }

        private float _delay = 0.5f;

        public override void ConstructFromResource() {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose() {
            OnDestroy();
            base.Dispose();
        }

        private void Awake() {
           
        }

        private void OnDestroy() {
            // Cancels a pending ShowAnimation so it cannot fire after disposal.
            Timers.inst.Remove(ShowAnimation);
        }

        public static NetworkLoadingNode CreateInstance() {
            return (NetworkLoadingNode)UIPackage.CreateObject("NetworkLoadingUI", "NetworkLoadingNode");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);
            status = GetControllerAt(0);
            background = (GGraph)GetChildAt(0);
            animation = (GMovieClip)GetChildAt(1);
        }
    }
}
