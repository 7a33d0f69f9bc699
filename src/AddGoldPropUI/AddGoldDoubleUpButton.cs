/*
 * Button wrapper that, after FairyGUI builds the component, picks out its first controller, its
 * background image and one text field by position, for callers to drive.
 */
using UnityEngine;

namespace AddGoldPropUI
{
    public class AddGoldDoubleUpButton : FairyGUI.GButton
    {
        public FairyGUI.Controller status;
        public FairyGUI.GImage bg;
        public FairyGUI.GTextField title1;

        public const string URL = "ui://ilt0gfjcry1md";

        public AddGoldDoubleUpButton()
        {
        }

        public static AddGoldDoubleUpButton CreateInstance()
        {
            return (AddGoldDoubleUpButton)FairyGUI.UIPackage.CreateObject("AddGoldPropUI", "AddGoldDoubleUpButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.bg = (FairyGUI.GImage)this.GetChildAt(0);
            // Child 1 is skipped, and each index follows the package layout, so reordering the
            // children there breaks these casts.
            this.title1 = (FairyGUI.GTextField)this.GetChildAt(2);
        }
    }
}
