/*
 * Confirm-only alert layout: unlike AlertContentNode, it has no controller, cancel button or close
 * button, and it binds a background label, rich-text content, the confirm button and a group.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertSureAdapterNode : FairyGUI.GComponent
    {
        public FairyGUI.GLabel background;
        public FairyGUI.GRichTextField contentLabel;
        public AlertConfirmButton confirmButton;
        public FairyGUI.GGroup mainGruop;

        public const string URL = "ui://qplaitbvf4hwtago";

        public AlertSureAdapterNode()
        {
        }

        public static AlertSureAdapterNode CreateInstance()
        {
            return (AlertSureAdapterNode)FairyGUI.UIPackage.CreateObject("CommonUI", "AlertSureAdapterNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.background = (FairyGUI.GLabel)this.GetChildAt(0);
            this.contentLabel = (FairyGUI.GRichTextField)this.GetChildAt(1);
            this.confirmButton = (CommonUI.AlertConfirmButton)this.GetChildAt(2);
            // Indexes 0 to 3 are bound in order, and the cast requires child 3 to be a group in
            // the package layout.
            this.mainGruop = (FairyGUI.GGroup)this.GetChildAt(3);
        }
    }
}
