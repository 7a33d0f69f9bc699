/*
 * Inner AddGold panel that exposes a controller, a title image, a background, a title label, the
 * double and triple buttons and the first transition, each taken by position after FairyGUI builds
 * it from the package.
 */
using UnityEngine;

namespace AddGoldPropUI
{
    public class AddGoldNode : FairyGUI.GComponent
    {
        public FairyGUI.Controller adStatus;
        public FairyGUI.GImage titleNode;
        public FairyGUI.GImage bg;
        public FairyGUI.GTextField titleLabel;
        public AddGoldDoubleUpButton doubleBtn;
        public AddGoldTripleUPButton tripleBtn;
        public FairyGUI.Transition showAni;

        public const string URL = "ui://ilt0gfjcry1ma";

        public AddGoldNode()
        {
        }

        public static AddGoldNode CreateInstance()
        {
            // Returns this subclass only after AddGoldPropUIBinder.BindAll has run; before that,
            // the cast here fails.
            return (AddGoldNode)FairyGUI.UIPackage.CreateObject("AddGoldPropUI", "AddGoldNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.adStatus = this.GetControllerAt(0);
            this.titleNode = (FairyGUI.GImage)this.GetChildAt(0);
            // Child 1 has no field, and each index and cast must match the package layout, because
            // a mismatch throws InvalidCastException during construction.
            this.bg = (FairyGUI.GImage)this.GetChildAt(2);
            this.titleLabel = (FairyGUI.GTextField)this.GetChildAt(3);
            this.doubleBtn = (AddGoldPropUI.AddGoldDoubleUpButton)this.GetChildAt(4);
            this.tripleBtn = (AddGoldPropUI.AddGoldTripleUPButton)this.GetChildAt(5);
            this.showAni = this.GetTransitionAt(0);
        }
    }
}
