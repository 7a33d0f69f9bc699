/*
 * Wrapper between AlertNode and AlertContentNode: AlertNode holds it at child 0, and it exposes
 * the content panel, its own child 0, as contentNode.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertAdapterNode : FairyGUI.GComponent
    {
        public AlertContentNode contentNode;

        public const string URL = "ui://qplaitbvg7oo0";

        public AlertAdapterNode()
        {
        }

        public static AlertAdapterNode CreateInstance()
        {
            return (AlertAdapterNode)FairyGUI.UIPackage.CreateObject("CommonUI", "AlertAdapterNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Throws during construction if child 0 is not an AlertContentNode.
            this.contentNode = (CommonUI.AlertContentNode)this.GetChildAt(0);
        }
    }
}
