/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace TestUI
{
	/// <summary>
	/// Binds the seven TestUI item URLs to their extension classes.
	/// </summary>
	public class TestUIBinder
	{
		public TestUIBinder()
		{
		}

		/// <summary>
		/// Must run before any TestUI item is created, otherwise the casts to these types throw.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(TestMAdapterNode.URL, typeof(TestMAdapterNode));
			UIObjectFactory.SetPackageItemExtension(TestCellNode.URL, typeof(TestCellNode));
			// TestMainNode and TestNode are registered by literal URL strings, which must match
			// the package item ids.
			UIObjectFactory.SetPackageItemExtension("ui://szy81fhdqqb0f", typeof(TestMainNode));
			UIObjectFactory.SetPackageItemExtension("ui://szy81fhdqqb0g", typeof(TestNode));
			UIObjectFactory.SetPackageItemExtension(TestAdapterNode.URL, typeof(TestAdapterNode));
			UIObjectFactory.SetPackageItemExtension(TestListClippingNode.URL, typeof(TestListClippingNode));
			UIObjectFactory.SetPackageItemExtension(TestClippingCellNode.URL, typeof(TestClippingCellNode));
		}
	}
}
