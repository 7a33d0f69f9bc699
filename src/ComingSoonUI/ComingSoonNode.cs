/*
 * ComingSoon panel that binds a controller, title and background images, title and description
 * labels, one button and the first transition, each taken by position after FairyGUI builds the
 * component.
 */
using UnityEngine;

namespace ComingSoonUI
{
    public class ComingSoonNode : FairyGUI.GComponent
    {
        public FairyGUI.Controller adStatus;
        public FairyGUI.GImage titleNode;
        public FairyGUI.GImage bg;
        public FairyGUI.GTextField titleLabel;
        public FairyGUI.GTextField descLabel;
        public ComingSoonDoubleUpButton doubleBtn;
        public FairyGUI.Transition showAni;

        public const string URL = "ui://xw27u9m8ry1m1";

        public ComingSoonNode()
        {
        }

        public static ComingSoonNode CreateInstance()
        {
            // Needs ComingSoonUIBinder.BindAll to have run first, or this cast throws.
            return (ComingSoonNode)FairyGUI.UIPackage.CreateObject("ComingSoonUI", "ComingSoonNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.adStatus = this.GetControllerAt(0);
            this.titleNode = (FairyGUI.GImage)this.GetChildAt(0);
            // Unlike AddGoldNode, children 0 through 4 are all bound with no gap, so a reordered
            // package layout breaks these casts.
            this.bg = (FairyGUI.GImage)this.GetChildAt(1);
            this.titleLabel = (FairyGUI.GTextField)this.GetChildAt(2);
            this.descLabel = (FairyGUI.GTextField)this.GetChildAt(3);
            this.doubleBtn = (ComingSoonUI.ComingSoonDoubleUpButton)this.GetChildAt(4);
            this.showAni = this.GetTransitionAt(0);
        }
    }
}
