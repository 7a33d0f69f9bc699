/*
 * Progress-bar subclass that, after base construction, binds child 0 as its background image and
 * child 2 as an icon image; child 1 is not bound here.
 */
using UnityEngine;

namespace CommonUI
{
    public class CollectBarNode : FairyGUI.GProgressBar
    {
        public FairyGUI.GImage barBg;
        public FairyGUI.GImage gemIcon;

        public const string URL = "ui://qplaitbvvhr8tadiyo";

        public CollectBarNode()
        {
        }

        public static CollectBarNode CreateInstance()
        {
            return (CollectBarNode)FairyGUI.UIPackage.CreateObject("CommonUI", "CollectBarNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.barBg = (FairyGUI.GImage)this.GetChildAt(0);
            this.gemIcon = (FairyGUI.GImage)this.GetChildAt(2);
        }
    }
}
