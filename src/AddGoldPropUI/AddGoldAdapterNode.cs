/*
 * Typed wrapper for the AddGoldAdapterNode component of the "AddGoldPropUI" package, which
 * FairyGUI builds as this class once AddGoldPropUIBinder has registered URL.
 */
using UnityEngine;

namespace AddGoldPropUI
{
    public class AddGoldAdapterNode : FairyGUI.GComponent
    {
        public AddGoldNode mainNode;

        public const string URL = "ui://ilt0gfjcry1m9";

        public AddGoldAdapterNode()
        {
        }

        public static AddGoldAdapterNode CreateInstance()
        {
            return (AddGoldAdapterNode)FairyGUI.UIPackage.CreateObject("AddGoldPropUI", "AddGoldAdapterNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 must be an AddGoldNode, which it is only if that type is registered too;
            // otherwise this cast throws.
            this.mainNode = (AddGoldPropUI.AddGoldNode)this.GetChildAt(0);
        }
    }
}
