/*
 * Runs the guide overlay that points at targets. SetBackgroundVisible resets it to a blank,
 * touch-blocking state. PointToTarget then fits the touch mask's window and the background
 * highlight window to the given areas and places the hand; PlayGesturesNode sets the hand's
 * direction and starts its loop, and RunMoveAnimation loops the hand toward the target. A touch on
 * the mask in Block status is stopped and reported by notification, and clicks post a separate
 * notification. NPC dialog text is localized and its placeholders are filled in.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using DG.Tweening;

namespace GuideUI
{
    public partial class GuideNodeLayer : GComponent
    {
        public string PackageName;
        public string ResourceName;
        /// <summary>
        /// Starts as Block in Awake. TouchMaskEventCapture reads it to decide whether to stop
        /// touches.
        /// </summary>
        public GuideNodeLayerTouchStatus TouchStatus;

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
            TouchStatus = GuideNodeLayerTouchStatus.Block;
            // Gives the gesture node its way back to this layer's shared gestureEffectNode.
            this.guideGesture.layerNode = this;
            this.touchGuideNode.onClick.Add(TouchMaskEvent);
            // Capture listeners run before the normal bubbling listeners, so stopping propagation
            // here keeps the touch from going further.
            this.touchGuideNode.onTouchBegin.AddCapture(TouchMaskEventCapture);
        }

        //Clean up the child objects here instead of overriding the Dispose of Scene.
        void OnDestroy()
        {
        }

        void TouchMaskEvent()
        {
            Common.Log("TouchMaskEvent");
            GameLib.NotificationCenter.NotificationCenter.Default.Post("TouchGuideLayerMaskNotification", null, this);
        }

        void TouchMaskEventCapture(EventContext context)
        {
            Common.Log("TouchMaskEventCapture");
            if (this.TouchStatus == GuideNodeLayerTouchStatus.Block)
            {
                Common.Log("TouchMaskEventCapture Block");
                context.StopPropagation();
                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideStepInTouchBlockButtonNotification", null, this);
            }
        }

        public NpcDialogNode GetNpcDialogNode()
        {
            return this.npcDialogNode;
        }

        /// <summary>
        /// Each placeholder key found in the localized string is replaced everywhere it appears.
        /// "&lt;USERNAME&gt;" becomes the restaurant name, and other keys become their value's
        /// text; e.g. "Welcome to &lt;USERNAME&gt;" with the name "Bistro" becomes "Welcome to
        /// Bistro". When hasInput is true the label is hidden.
        /// </summary>
        public void ReloadNPCDialogText(string text, string location, bool hasInput = false)
        {
            this.npcDialogNode.visible = true;
            this.npcDialogNode.npcTextNode.npcLabel.visible = !hasInput;
            string str = Common.LocalizedStringForKey(text);
            foreach (KeyValuePair<string, object> iconPair in DataHandler<GuideDataHandler>.Instance.IconDictionary)
            {
                if (str.IndexOf(iconPair.Key) > -1)
                {
                    if (iconPair.Key == "<USERNAME>")
                    {
                        str = str.Replace(iconPair.Key, DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.restaurantName);
                    }
                    else
                    {
                        str = str.Replace(iconPair.Key, iconPair.Value.toString());
                    }
                }
            }

            this.npcDialogNode.npcTextNode.npcLabel.text = str;

        }

        public void NPCDialogAnimationPrepare(string location)
        {
        }

        /// <summary>
        /// An unrecognised type leaves the previous rotation and gesturesType as they were. The
        /// layer effect is hidden and the hand loop is restarted either way.
        /// </summary>
        public void PlayGesturesNode(string type = "left", bool hadGestures = true, bool hadEffect = false)
        {
            if (type == "left")
            {
                this.guideGesture.PlayLeftAnimation();
            }
            else if (type == "right")
            {
                this.guideGesture.PlayRightAnimation();
            }
            else if (type == "top")
            {
                this.guideGesture.PlayTopAnimation();
            }
            else if (type == "down")
            {
                this.guideGesture.PlayDownAnimation();
            }
            else if (type == "leftOblique")
            {
                this.guideGesture.PlayLeftObliqueAnimation();
            }
            this.guideGesture.HadGestures = hadGestures;
            this.guideGesture.HadEffect = hadEffect;
            this.gestureEffectNode.visible = false;

            this.RunGuideGestureAnimation();
        }

        /// <summary>
        /// The hand is placed with GetTargetXY, and the effect node is offset by half the hand's
        /// size. The touch window takes areaObj's rect, converted into touchGuideNode space through
        /// the root.
        /// </summary>
        public void PointToTarget(GObject targetObj, GObject areaObj, GObject bgAreaObj, bool hadAni)
        {
            if (targetObj == null)
            {
                return;
            }
            this.guideGesture.xy = this.GetTargetXY(targetObj);
            this.gestureEffectNode.xy = this.guideGesture.xy - this.guideGesture.size * 0.5f;
            float areaX = 0;
            float areaY = 0;
            // With pivot as anchor, the rect is shifted back by the pivot fraction. E.g. width 200
            // and pivotX 0.5 give areaX -100, so the window begins at the area's left edge.
            if (areaObj.pivotAsAnchor == true)
            {
                areaX = areaObj.width * -areaObj.pivotX;
                areaY = areaObj.height * -areaObj.pivotY;
            }

            Rect _rect = Rect.zero;
            if (areaObj.parent == null)
            {
                _rect = areaObj.TransformRect(new Rect(areaObj.x, areaObj.y, areaObj.actualWidth, areaObj.actualHeight), GRoot.inst);
            }
            else
            {
                _rect = areaObj.parent.TransformRect(new Rect(areaObj.x, areaObj.y, areaObj.actualWidth, areaObj.actualHeight), GRoot.inst);
            }
            _rect = GRoot.inst.TransformRect(_rect, this.touchGuideNode);
            GObject window = this.touchGuideNode.window;
            window.size = _rect.size;
            window.xy = new Vector2(_rect.position.x + areaX, _rect.position.y + areaY);



            Vector2 _vector = bgAreaObj.parent.TransformPoint(bgAreaObj.xy, this.bgGuideNode);
            // Without pivot as anchor, half the size is added to turn the top-left point into the
            // centre; e.g. xy (100,50) and size (80,40) give (140,70) before conversion.
            if (bgAreaObj.pivotAsAnchor == false)
            {
                _vector = _vector + bgAreaObj.size * 0.5f;
            }
            if (hadAni == false)
            {
                GObject window1 = this.bgGuideNode.window;
                window1.size = bgAreaObj.size;
                window1.xy = _vector;
            }
            else
            {
                // Animated mode starts the highlight as a square, with the background's height as
                // its side, at the background's centre, then tweens to the target over 1 s. The
                // touch window stays touchable until the tween completes.
                GObject window1 = this.bgGuideNode.window;
                this.touchGuideNode.window.touchable = true;
                window1.size = new Vector2(this.bgGuideNode.size.y, this.bgGuideNode.size.y);
                window1.xy = new Vector2(this.bgGuideNode.size.x / 2, this.bgGuideNode.size.y / 2);
                window1.TweenMove(_vector, 1f);
                window1.TweenResize(bgAreaObj.size, 1f).OnComplete((tweener) =>
                {
                    this.touchGuideNode.visible = true;
                    this.touchGuideNode.window.touchable = false;
                });
            }
        }

        /// <summary>
        /// Resets to a blank overlay: the mask is transparent (alpha 0) but still touchable, both
        /// windows are zero-sized, the dialog is hidden, and the gesture animations and tweens are
        /// stopped.
        /// </summary>
        public void SetBackgroundVisible()
        {
            this.visible = true;
            this.touchable = true;
            this.npcDialogNode.ResetView();
            this.touchGuideNode.alpha = 0;
            this.touchGuideNode.visible = true;
            this.touchGuideNode.touchable = true;
            this.npcDialogNode.visible = false;
            this.touchGuideNode.window.size = Vector2.zero;
            this.touchGuideNode.window.xy = Vector2.zero;
            this.bgGuideNode.window.size = Vector2.zero;
            this.guideGesture.gesturesNode.rotation = 0;
            this.guideGesture.HadEffect = false;
            this.guideGesture.HadGestures = false;
            this.gestureEffectNode.visible = false;
            this.guideGesture.PlayStopAni();
            this.guideGesture.stopAllActions(false);
            this.bgGuideNode.window.stopAllActions(false);
        }

        public void PlayShowInAnimation(PlayCompleteCallback onComplete)
        {
            this.npcDialogNode.PlayShowInAni(onComplete);
        }

        public void PlayShowOutAnimation(string location, PlayCompleteCallback onComplete)
        {
            this.npcDialogNode.PlayShowOutAni(onComplete);
        }

        /// <summary>
        /// Each branch takes an offset in the target's local space, subtracts the pivot offset when
        /// pivotAsAnchor is set, then converts it through the root into this layer's space. For a
        /// 100×60 target with no pivot anchor: Top gives (50,30), Left (120,30), Right (-150,0) and
        /// Down (-50,-60). LeftOblique matches no branch and returns (0,0).
        /// </summary>
        public Vector2 GetTargetXY(GObject targetObj)
        {
            Vector2 aniMovePoint = Vector2.zero;
            if (this.guideGesture.gesturesType == GesturesType.Top) // 顶部
            {
                float offsetX = targetObj.width * 0.5f;
                float offsetY = targetObj.height * 0.5f;
                if (targetObj.pivotAsAnchor)
                {
                    offsetX -= targetObj.pivotX * targetObj.width;
                    offsetY -= targetObj.pivotY * targetObj.height;
                }
                aniMovePoint = new Vector2(offsetX, offsetY);
                aniMovePoint = targetObj.TransformPoint(aniMovePoint, GRoot.inst);
                aniMovePoint = GRoot.inst.TransformPoint(aniMovePoint, this);
            }
            else if (this.guideGesture.gesturesType == GesturesType.Down) // 底部
            {
                float offsetX = targetObj.width * -0.5f;
                float offsetY = targetObj.height * -1f;
                if (targetObj.pivotAsAnchor)
                {
                    offsetX -= targetObj.pivotX * targetObj.width;
                    offsetY -= targetObj.pivotY * targetObj.height;
                }
                aniMovePoint = new Vector2(offsetX, offsetY);
                aniMovePoint = targetObj.TransformPoint(aniMovePoint, GRoot.inst);
                aniMovePoint = GRoot.inst.TransformPoint(aniMovePoint, this);
            }
            else if (this.guideGesture.gesturesType == GesturesType.Right) // 右边
            {
                float offsetX = targetObj.width * -1.5f;
                float offsetY = targetObj.height * 0.0f;
                if (targetObj.pivotAsAnchor)
                {
                    offsetX -= targetObj.pivotX * targetObj.width;
                    offsetY -= targetObj.pivotY * targetObj.height;
                }
                aniMovePoint = new Vector2(offsetX, offsetY);
                aniMovePoint = targetObj.TransformPoint(aniMovePoint, GRoot.inst);
                aniMovePoint = GRoot.inst.TransformPoint(aniMovePoint, this);
            }
            else if (this.guideGesture.gesturesType == GesturesType.Left) // 左边
            {
                float offsetX = targetObj.width * 1.2f;
                float offsetY = targetObj.height * 0.5f;
                if (targetObj.pivotAsAnchor)
                {
                    offsetX -= targetObj.pivotX * targetObj.width;
                    offsetY -= targetObj.pivotY * targetObj.height;
                }
                aniMovePoint = new Vector2(offsetX, offsetY);
                aniMovePoint = targetObj.TransformPoint(aniMovePoint, GRoot.inst);
                aniMovePoint = GRoot.inst.TransformPoint(aniMovePoint, this);
            }
            return aniMovePoint;
        }

        /// <summary>
        /// The loop moves the hand from its current xy to the target over 1.5 s, snaps it back, and
        /// replays the layer effect. SetLoops(-1) repeats this until the gesture's actions are
        /// stopped, as SetBackgroundVisible does.
        /// </summary>
        public void RunMoveAnimation(GObject targetObj)
        {
            Vector2 endXY = this.GetTargetXY(targetObj);
            Vector2 originXY = this.guideGesture.xy;
            this.gestureEffectNode.visible = true;
            this.guideGesture.HadEffect = false;
            this.guideGesture.gesturesNode.ani.Stop();
            this.guideGesture.gesturesNode.aniStatus.selectedIndex = 0;
            this.guideGesture.MoveEffectEvent();
            Sequence sequence = this.guideGesture.CreateSequence();
            sequence.Append(this.guideGesture.DoTweenMove(endXY, 1.5f));
            sequence.AppendCallback(() => {
                this.guideGesture.xy = originXY;
                this.guideGesture.MoveEffectEvent();
            });
            sequence.SetLoops(-1);
        }
        public void RunGuideGestureAnimation()
        {
            this.guideGesture.PlayAnimation();
        }
    }
}
