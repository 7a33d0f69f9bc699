/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace ShopProductUI
{
	/// <summary>
	/// Registers the five ShopProductUI extension classes with the object factory.
	/// </summary>
	public class ShopProductUIBinder
	{
		public ShopProductUIBinder()
		{
		}

		/// <summary>
		/// Must run before any CreateObject call on ShopProductUI items, since the casts in
		/// CreateInstance depend on these registrations.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(ShopProductGemNode.URL, typeof(ShopProductGemNode));
			UIObjectFactory.SetPackageItemExtension(ShopProductCellNode.URL, typeof(ShopProductCellNode));
			UIObjectFactory.SetPackageItemExtension(ShopProductAdapterNode.URL, typeof(ShopProductAdapterNode));
			UIObjectFactory.SetPackageItemExtension(ShopProductNode.URL, typeof(ShopProductNode));
			UIObjectFactory.SetPackageItemExtension(ShopProductMainNode.URL, typeof(ShopProductMainNode));
		}
	}
}
