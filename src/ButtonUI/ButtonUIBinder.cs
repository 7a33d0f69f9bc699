/*
 * Registers CloseButton for its URL so FairyGUI creates that subclass; call this before any
 * CloseButton is created.
 */
using UnityEngine;

namespace ButtonUI
{
    public class ButtonUIBinder
    {
        public ButtonUIBinder()
        {
        }

        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension(ButtonUI.CloseButton.URL, typeof(ButtonUI.CloseButton));
        }
    }
}
