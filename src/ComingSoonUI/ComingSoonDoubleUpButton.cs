/*
 * Button wrapper in the "ComingSoonUI" package; unlike the AddGold double button, it binds no
 * controller or text, only its background image at child 0.
 */
using UnityEngine;

namespace ComingSoonUI
{
    public class ComingSoonDoubleUpButton : FairyGUI.GButton
    {
        public FairyGUI.GImage bg;

        public const string URL = "ui://xw27u9m8ry1m4";

        public ComingSoonDoubleUpButton()
        {
        }

        public static ComingSoonDoubleUpButton CreateInstance()
        {
            return (ComingSoonDoubleUpButton)FairyGUI.UIPackage.CreateObject("ComingSoonUI", "ComingSoonDoubleUpButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.bg = (FairyGUI.GImage)this.GetChildAt(0);
        }
    }
}
