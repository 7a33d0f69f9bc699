/*
 * Confirm button wrapper that exposes its first controller and binds child 0 as its background
 * image; both AlertContentNode and AlertSureAdapterNode use it.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertConfirmButton : FairyGUI.GButton
    {
        public FairyGUI.Controller status;
        public FairyGUI.GImage bg;

        public const string URL = "ui://qplaitbvpfu211";

        public AlertConfirmButton()
        {
        }

        public static AlertConfirmButton CreateInstance()
        {
            return (AlertConfirmButton)FairyGUI.UIPackage.CreateObject("CommonUI", "AlertConfirmButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.bg = (FairyGUI.GImage)this.GetChildAt(0);
        }
    }
}
