/*
 * Cancel button wrapper from the "CommonUI" package that binds only child 0, as its background
 * image; AlertContentNode holds it as its child 3.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertCancelButton : FairyGUI.GButton
    {
        public FairyGUI.GImage background;

        public const string URL = "ui://qplaitbvm3bp1c";

        public AlertCancelButton()
        {
        }

        public static AlertCancelButton CreateInstance()
        {
            return (AlertCancelButton)FairyGUI.UIPackage.CreateObject("CommonUI", "AlertCancelButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.background = (FairyGUI.GImage)this.GetChildAt(0);
        }
    }
}
