/*
 * Registers the four ComingSoonUI wrapper types by URL so FairyGUI creates them for their
 * components, nested children included.
 */
using UnityEngine;

namespace ComingSoonUI
{
    public class ComingSoonUIBinder
    {
        public ComingSoonUIBinder()
        {
        }

        /// <summary>
        /// Call once before any ComingSoon component is created; nested children are built along
        /// with their parent, so all four types must be registered together.
        /// </summary>
        public static void BindAll()
        {
            FairyGUI.UIObjectFactory.SetPackageItemExtension(ComingSoonUI.ComingSoonAdapterNode.URL, typeof(ComingSoonUI.ComingSoonAdapterNode));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(ComingSoonUI.ComingSoonNode.URL, typeof(ComingSoonUI.ComingSoonNode));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(ComingSoonUI.ComingSoonDoubleUpButton.URL, typeof(ComingSoonUI.ComingSoonDoubleUpButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(ComingSoonUI.ComingSoonMainNode.URL, typeof(ComingSoonUI.ComingSoonMainNode));
        }
    }
}
