/*
 * Maps each AddGoldPropUI component URL to its wrapper type, so FairyGUI's factory creates these
 * classes instead of plain components.
 */
using UnityEngine;

namespace AddGoldPropUI
{
    public class AddGoldPropUIBinder
    {
        public AddGoldPropUIBinder()
        {
        }

        /// <summary>
        /// Must run before any of these components is created, including through CreateInstance, or
        /// the casts in their factories and in ConstructFromXML fail.
        /// </summary>
        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension(AddGoldPropUI.AddGoldAdapterNode.URL, typeof(AddGoldPropUI.AddGoldAdapterNode));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(AddGoldPropUI.AddGoldNode.URL, typeof(AddGoldPropUI.AddGoldNode));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(AddGoldPropUI.AddGoldDoubleUpButton.URL, typeof(AddGoldPropUI.AddGoldDoubleUpButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(AddGoldPropUI.AddGoldTripleUPButton.URL, typeof(AddGoldPropUI.AddGoldTripleUPButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(AddGoldPropUI.AddGoldMainNode.URL, typeof(AddGoldPropUI.AddGoldMainNode));
        }
    }
}
