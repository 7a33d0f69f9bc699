/*
 * Outer wrapper for the confirm-only alert; callers reach its content through adapterNode, an
 * AlertSureAdapterNode that must be child 0 for the cast to succeed.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertSurePopupNode : FairyGUI.GComponent
    {
        public AlertSureAdapterNode adapterNode;

        public const string URL = "ui://qplaitbvqqb0tadiyk";

        public AlertSurePopupNode()
        {
        }

        public static AlertSurePopupNode CreateInstance()
        {
            return (AlertSurePopupNode)FairyGUI.UIPackage.CreateObject("CommonUI", "AlertSurePopupNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.adapterNode = (CommonUI.AlertSureAdapterNode)this.GetChildAt(0);
        }
    }
}
