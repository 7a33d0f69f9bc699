/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace ShopProductUI
{
	/// <summary>
	/// Product cell button with two controllers and eleven bound children; its child index 3 is
	/// skipped.
	/// </summary>
	public class ShopProductCellNode : GButton
	{
		public Controller discountStatus;
		public Controller hotStatus;
		public GImage badgeBg1;
		public GImage badgeBg2;
		public GImage bg;
		public GImage badgeBg;
		public GTextField discountLabel;
		public GTextField priceLabel;
		public ShopProductGemNode gemNode;
		public GImage badgeBg3;
		public GTextField hotLabel;
		public GGroup hotGrounp;

		public const string URL = "ui://ga8a8pe0h2766";

		public ShopProductCellNode()
		{
		}

		public static ShopProductCellNode CreateInstance()
		{
			return (ShopProductCellNode)UIPackage.CreateObject("ShopProductUI", "ShopProductCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers are read by their own indices, 0 and 1, which are separate from the
			// child indices below.
			discountStatus = GetControllerAt(0);
			hotStatus = GetControllerAt(1);
			badgeBg1 = (GImage)GetChildAt(0);
			badgeBg2 = (GImage)GetChildAt(1);
			bg = (GImage)GetChildAt(2);
			// Child 3 is unbound, so the badge image comes from index 4.
			badgeBg = (GImage)GetChildAt(4);
			discountLabel = (GTextField)GetChildAt(5);
			priceLabel = (GTextField)GetChildAt(6);
			// Needs ShopProductGemNode to be registered before the cell is created;
			// ShopProductUIBinder registers it.
			gemNode = (ShopProductGemNode)GetChildAt(7);
			badgeBg3 = (GImage)GetChildAt(8);
			hotLabel = (GTextField)GetChildAt(9);
			// Index 10 is the highest child read, so the item needs at least eleven children.
			hotGrounp = (GGroup)GetChildAt(10);
		}
	}
}
