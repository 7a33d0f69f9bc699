/*
 * Outermost wrapper of the AddGold popup chain: its child 0 is an AddGoldAdapterNode, whose own
 * child 0 is the AddGoldNode that holds the buttons.
 */
using UnityEngine;

namespace AddGoldPropUI
{
    public class AddGoldMainNode : FairyGUI.GComponent
    {
        public AddGoldAdapterNode adapterNode;

        public const string URL = "ui://ilt0gfjcry1mi";

        public AddGoldMainNode()
        {
        }

        public static AddGoldMainNode CreateInstance()
        {
            return (AddGoldMainNode)FairyGUI.UIPackage.CreateObject("AddGoldPropUI", "AddGoldMainNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Runs first so the children exist before GetChildAt reads them.
            base.ConstructFromXML(xml);

            this.adapterNode = (AddGoldPropUI.AddGoldAdapterNode)this.GetChildAt(0);
        }
    }
}
