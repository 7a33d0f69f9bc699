/*
 * Middle layer of the ComingSoon popup: ComingSoonMainNode holds this component at child 0, and
 * this one holds the ComingSoonNode panel at its own child 0.
 */
using UnityEngine;

namespace ComingSoonUI
{
    public class ComingSoonAdapterNode : FairyGUI.GComponent
    {
        public ComingSoonNode mainNode;

        public const string URL = "ui://xw27u9m8ry1m0";

        public ComingSoonAdapterNode()
        {
        }

        public static ComingSoonAdapterNode CreateInstance()
        {
            return (ComingSoonAdapterNode)FairyGUI.UIPackage.CreateObject("ComingSoonUI", "ComingSoonAdapterNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Throws if child 0 is not a registered ComingSoonNode.
            this.mainNode = (ComingSoonUI.ComingSoonNode)this.GetChildAt(0);
        }
    }
}
