/*
 * A language combo box that, each time its dropdown is rendered, marks as selected the item whose
 * name equals the current language. Two image children are bound by index.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace SettingUI {
    public class LanguageComboBoxNode : GComboBox {
        public GImage iconNode;
        public GImage arrorIcon;
        public const string URL = "ui://oo5yv8k9cabz6";

        protected override void RenderDropdownList() {
            base.RenderDropdownList();
            
            string currentValue = Common.GetCurrentLanguage();
            GComponent comboBoxItemList = _list as GComponent;
            GObject[] items = comboBoxItemList.GetChildren();
            foreach (var obj in items) {
                GButton item = obj.asButton;
                // Matching uses the child object's name, so items must be named with the values
                // GetCurrentLanguage returns; non-matching items keep their state from the base
                // render.
                if (obj.name == currentValue) {
                    item.selected = true;
                }
            }
        }

        public static LanguageComboBoxNode CreateInstance() {
            return (LanguageComboBoxNode)UIPackage.CreateObject("SettingUI", "LanguageComboBoxNode");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);
            iconNode = (GImage)GetChildAt(5);
            arrorIcon = (GImage)GetChildAt(6);
        }
    }
}
