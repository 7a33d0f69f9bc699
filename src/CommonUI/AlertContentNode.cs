/*
 * Alert panel that binds a controller, a label used as the background, a rich-text content field,
 * and confirm, cancel and close buttons, each by its position among the children after FairyGUI
 * builds it.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertContentNode : FairyGUI.GComponent
    {
        public FairyGUI.Controller status;
        public FairyGUI.GLabel background;
        public FairyGUI.GRichTextField contentLabel;
        public AlertConfirmButton confirmButton;
        public AlertCancelButton cancelButton;
        public FairyGUI.GButton closeButton;

        public const string URL = "ui://qplaitbvm5umta7d";

        public AlertContentNode()
        {
        }

        public static AlertContentNode CreateInstance()
        {
            return (AlertContentNode)FairyGUI.UIPackage.CreateObject("CommonUI", "AlertContentNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.background = (FairyGUI.GLabel)this.GetChildAt(0);
            this.contentLabel = (FairyGUI.GRichTextField)this.GetChildAt(1);
            this.confirmButton = (CommonUI.AlertConfirmButton)this.GetChildAt(2);
            this.cancelButton = (CommonUI.AlertCancelButton)this.GetChildAt(3);
            // The close button is typed as a plain GButton, so any button component fits at child
            // 4, while children 2 and 3 must be the registered alert button types.
            this.closeButton = (FairyGUI.GButton)this.GetChildAt(4);
        }
    }
}
