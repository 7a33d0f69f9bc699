/*
 * Outermost ComingSoon wrapper; callers reach the panel as adapterNode.mainNode, a path that works
 * only once ComingSoonUIBinder has registered the types along it.
 */
using UnityEngine;

namespace ComingSoonUI
{
    public class ComingSoonMainNode : FairyGUI.GComponent
    {
        public ComingSoonAdapterNode adapterNode;

        public const string URL = "ui://xw27u9m8ry1m9";

        public ComingSoonMainNode()
        {
        }

        public static ComingSoonMainNode CreateInstance()
        {
            return (ComingSoonMainNode)FairyGUI.UIPackage.CreateObject("ComingSoonUI", "ComingSoonMainNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Base construction must come first so the child list is filled.
            this.adapterNode = (ComingSoonUI.ComingSoonAdapterNode)this.GetChildAt(0);
        }
    }
}
