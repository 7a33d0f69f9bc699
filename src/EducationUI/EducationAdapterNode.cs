/*
 * Fits the education screen's content to the root size, with inset margins on iPhone X layouts. It
 * syncs the eventStatus pages of the content and the background to the current scene name. It
 * shows a looping guide animation while the stored "FirstOpenGame" value is 0. touchGuideEvent
 * stores 1 and hides the guide, so later reloads skip it.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using Spine;
using Spine.Unity;

namespace EducationUI
{
    public class EducationAdapterNode : GComponent
    {
        bool _isGuide = false;

        public GComponent bgNode;
        public EducationNode adapterNode;
        public EducationGuideNode guideNode;
        public const string URL = "ui://i5c3g3ls7xqrtadiwy";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        //Call automatically by FGUI
        private void Awake()
        {
            // Runs after base.ConstructFromResource, so the child fields bound in ConstructFromXML
            // are already set when ReloadView uses them.
            this.ReloadView();
        }
        /// <summary>
        /// 重新加载值栏
        /// </summary>
        public void ReloadView()
        {
            Vector2 rootSize = Global.Instance.GRootWH;
            if(Global.Instance.isIPhoneX)
            {

                this.size = rootSize;
                // The content is shrunk by both margins and pushed down by the top one; with a
                // root height of 1624, a top of 88 and a bottom of 68, it would be 1468 high at y
                // 88, while this node itself keeps the full root size.
                this.adapterNode.SetSize(rootSize.x, rootSize.y - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
                this.adapterNode.xy = new Vector2(0, ScreenParams.IphoneXTopHeight);
            }
            else
            {
                this.size = rootSize;
                this.adapterNode.size = rootSize;
                this.adapterNode.xy = new Vector2(0, 0);
            }
            this.adapterNode.parentNode = this;
            // Both controllers need a page named after the current scene, because the page is
            // selected by name.
            this.adapterNode.eventStatus.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            this.bgNode.GetController("eventStatus").selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            int first = Common.IntegerFromUserDefaults("FirstOpenGame");
            _isGuide = first == 0;
            this.guideNode.visible = _isGuide ? true : false;
            // Only a stored value of 0 shows the guide; any other value leaves guideNode hidden
            // and skips creating the animation.
            if(first == 0)
            {
                this.guideNode.guideSa.visible = true;
                SkeletonAnimation skeletonAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_701", 2.0f, this.guideNode.guideSa);
                skeletonAnimation.setAnimation("ui1", true);
            }
        }
        public void touchGuideEvent()
        {
            if (_isGuide)
            {
                // Saving 1 makes every later ReloadView treat the game as already opened; repeated
                // touches do nothing because _isGuide is now false.
                Common.SetIntegerToUserDefaults(1, "FirstOpenGame");
                _isGuide = false;
                this.guideNode.visible = false;
            }
        }

        public static EducationAdapterNode CreateInstance()
        {
            return (EducationAdapterNode)UIPackage.CreateObject("EducationUI", "EducationAdapterNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bgNode = (GComponent)GetChildAt(0);
            adapterNode = (EducationNode)GetChildAt(1);
            guideNode = (EducationGuideNode)GetChildAt(2);
        }
    }
}
