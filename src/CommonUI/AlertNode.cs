/*
 * Outer alert wrapper whose only binding is child 0 as the adapter node; callers reach the panel
 * as adapterNode.contentNode.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertNode : FairyGUI.GComponent
    {
        public AlertAdapterNode adapterNode;

        public const string URL = "ui://qplaitbvqqb0tadiyl";

        public AlertNode()
        {
        }

        public static AlertNode CreateInstance()
        {
            return (AlertNode)FairyGUI.UIPackage.CreateObject("CommonUI", "AlertNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.adapterNode = (CommonUI.AlertAdapterNode)this.GetChildAt(0);
        }
    }
}
