/*
 * Draws the guide's pointing hand. A method for each direction records gesturesType and rotates
 * gesturesNode. PlayAnimation loops the hand transition, whose "doEffectEvent" hook (set in Awake)
 * restarts the hand's own effect. MoveEffectEvent plays the owning layer's shared effect instead,
 * but only when a layer is set and HadEffect is false. The HadGestures and HadEffect setters copy
 * their flag onto the matching node's visibility. GesturesTypeString holds the direction keys that
 * GuideNodeLayer.PlayGesturesNode compares against.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;

namespace GuideUI
{
    public partial class GuideGesturesNode : GComponent
    {

        private bool _hadGestures = false;
        private bool _hadEffect = false;

        /// <summary>
        /// GuideNodeLayer.GetTargetXY reads this to choose where to place the hand next to a
        /// target.
        /// </summary>
        public GesturesType gesturesType = GesturesType.Left;
        /// <summary>
        /// Set by GuideNodeLayer in its Awake. While it is null, the layer-effect steps are
        /// skipped.
        /// </summary>
        public GuideNodeLayer layerNode;

        public bool HadGestures
        {
            get
            {
                return this._hadGestures;
            }
            set
            {
                this._hadGestures = value;
                this.gesturesNode.visible = this._hadGestures; ;
            }
        }

        public bool HadEffect
        {
            get
            {
                return this._hadEffect;
            }
            set
            {
                this._hadEffect = value;
                this.gesturesNode.effectNode.visible = this._hadEffect; ;
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        //Awake() is called for only once, when the owner component is constructed.
        void Awake()
        {
            this.gesturesNode.ani.SetHook("doEffectEvent", DoEffectEvent);
        }

        //Clean up the child objects here instead of overriding the Dispose of Scene.
        void OnDestroy()
        {
        }

        /// <summary>
        /// Returns the hand to status 0 and the local and layer effects to status 1, with all three
        /// transitions stopped.
        /// </summary>
        public void PlayStopAni() {
            this.gesturesNode.ani.Stop();
            this.gesturesNode.aniStatus.selectedIndex = 0;
            this.gesturesNode.effectNode.ani.Stop();
            this.gesturesNode.effectNode.aniStatus.selectedIndex = 1; ;
            if (this.layerNode != null) {
                this.layerNode.gestureEffectNode.ani.Stop();
                this.layerNode.gestureEffectNode.aniStatus.selectedIndex = 1;
            }
        }

        public void PlayAnimation()
        {
            this.gesturesNode.ani.Stop();
            this.gesturesNode.aniStatus.selectedIndex = 0;
            // Plays the transition 999999 times with no delay, so in practice it loops until it is
            // stopped.
            this.gesturesNode.ani.Play(999999, 0f, null);
        }

        // trigger
        void DoEffectEvent()
        {
            this.gesturesNode.effectNode.ani.Stop();
            this.gesturesNode.effectNode.aniStatus.selectedIndex = 1;
            this.gesturesNode.effectNode.ani.Play();
        }

        public void MoveEffectEvent() {
            // The layer effect is used only when the local effect is switched off, so the two
            // never play together.
            if (this.layerNode != null && this.HadEffect == false) { 
                this.layerNode.gestureEffectNode.ani.Stop();
                this.layerNode.gestureEffectNode.aniStatus.selectedIndex = 1;
                this.layerNode.gestureEffectNode.ani.Play();
            }
        }

        /// <summary>
        /// The angles are relative to Top at 0: Left -90, LeftOblique -45, Right 90 and Down 180.
        /// </summary>
        public void PlayLeftAnimation()
        {
            this.gesturesType = GesturesType.Left;
            this.gesturesNode.rotation = -90; ;
        }

        public void PlayLeftObliqueAnimation()
        {
            this.gesturesType = GesturesType.LeftOblique;
            this.gesturesNode.rotation = -45; ;
        }

        public void PlayRightAnimation()
        {
            this.gesturesType = GesturesType.Right;
            this.gesturesNode.rotation = 90; ;
        }

        public void PlayTopAnimation()
        {
            this.gesturesType = GesturesType.Top;
            this.gesturesNode.rotation = 0;
        }

        public void PlayDownAnimation()
        {
            this.gesturesType = GesturesType.Down;
            this.gesturesNode.rotation = 180;
        }
    }
}


/// <summary>
/// These strings must match the literals compared in GuideNodeLayer.PlayGesturesNode.
/// </summary>
public class GesturesTypeString
{
    public const string Left = "left";
    public const string Right = "right";
    public const string Top = "top";
    public const string Down = "down";
    public const string LeftOblique = "leftOblique";
}


namespace GuideUI
{
    public partial class GuideGesturesNode : GComponent
    {
        public GesturesMainNode gesturesNode;
        public const string URL = "ui://8zd6mgzzqu4x0";

        public static GuideGesturesNode CreateInstance()
        {
            return (GuideGesturesNode)UIPackage.CreateObject("GuideUI", "GuideGesturesNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Only the child at position 1 is bound, and it must be a GesturesMainNode or the cast
            // throws.
            this.gesturesNode = (GesturesMainNode)this.GetChildAt(1);
        }
    }
}
