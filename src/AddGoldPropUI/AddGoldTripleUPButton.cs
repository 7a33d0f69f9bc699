/*
 * Button wrapper that exposes its first controller and its background image, both bound from the
 * component after FairyGUI builds it from the AddGoldPropUI package.
 */
using UnityEngine;

namespace AddGoldPropUI
{
    public class AddGoldTripleUPButton : FairyGUI.GButton
    {
        public FairyGUI.Controller countColorStatus;
        public FairyGUI.GImage bg;

        public const string URL = "ui://ilt0gfjcry1mg";

        public AddGoldTripleUPButton()
        {
        }

        public static AddGoldTripleUPButton CreateInstance()
        {
            return (AddGoldTripleUPButton)FairyGUI.UIPackage.CreateObject("AddGoldPropUI", "AddGoldTripleUPButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.countColorStatus = this.GetControllerAt(0);
            // Only child 0 is bound, and the cast requires that child to be an image.
            this.bg = (FairyGUI.GImage)this.GetChildAt(0);
        }
    }
}
