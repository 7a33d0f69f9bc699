/*
 * Button wrapper from the "ButtonUI" package whose ConstructFromXML binds child 0 as closeIcon;
 * CreateInstance needs ButtonUIBinder.BindAll to have run first, or its cast fails.
 */
using UnityEngine;

namespace ButtonUI
{
    public class CloseButton : FairyGUI.GButton
    {
        public FairyGUI.GImage closeIcon;

        public const string URL = "ui://1urp4ybglb8ha66";

        public CloseButton()
        {
        }

        public static CloseButton CreateInstance()
        {
            return (CloseButton)FairyGUI.UIPackage.CreateObject("ButtonUI", "CloseButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.closeIcon = (FairyGUI.GImage)this.GetChildAt(0);
        }
    }
}
