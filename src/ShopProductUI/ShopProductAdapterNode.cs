/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace ShopProductUI
{
	/// <summary>
	/// Wrapper that places the product panel between a resource label and a close button.
	/// </summary>
	public class ShopProductAdapterNode : GComponent
	{
		public GLabel resourceNode;
		public ShopProductNode mainNode;
		public GButton closeButton;

		public const string URL = "ui://ga8a8pe0h276j";

		public ShopProductAdapterNode()
		{
		}

		public static ShopProductAdapterNode CreateInstance()
		{
			return (ShopProductAdapterNode)UIPackage.CreateObject("ShopProductUI", "ShopProductAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Cast to the library's GLabel rather than a package class, so no binder entry is
			// needed for this child.
			resourceNode = (GLabel)GetChildAt(0);
			mainNode = (ShopProductNode)GetChildAt(1);
			// Index 2 must be a GButton or a subclass of it, or this cast throws.
			closeButton = (GButton)GetChildAt(2);
		}
	}
}
