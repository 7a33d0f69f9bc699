/*
 * Button wrapper that binds a background image, two graph children and a CollectBarNode progress
 * bar by position, so callers can update the bar inside the button.
 */
using UnityEngine;

namespace CommonUI
{
    public class CollectPiggyBankButton : FairyGUI.GButton
    {
        public FairyGUI.GImage bg;
        public FairyGUI.GGraph iconSa;
        public FairyGUI.GGraph gemSa;
        public CollectBarNode barNode;

        public const string URL = "ui://qplaitbvvhr8tadiym";

        public CollectPiggyBankButton()
        {
        }

        public static CollectPiggyBankButton CreateInstance()
        {
            return (CollectPiggyBankButton)FairyGUI.UIPackage.CreateObject("CommonUI", "CollectPiggyBankButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.bg = (FairyGUI.GImage)this.GetChildAt(0);
            this.iconSa = (FairyGUI.GGraph)this.GetChildAt(1);
            this.gemSa = (FairyGUI.GGraph)this.GetChildAt(2);
            // The progress bar at child 3 must be a registered CollectBarNode, or this cast throws
            // during construction.
            this.barNode = (CommonUI.CollectBarNode)this.GetChildAt(3);
        }
    }
}
