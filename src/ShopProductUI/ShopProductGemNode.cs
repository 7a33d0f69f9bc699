/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace ShopProductUI
{
	/// <summary>
	/// Compact view with a background, an icon and a count, each read from a fixed child index.
	/// </summary>
	public class ShopProductGemNode : GComponent
	{
		public GImage bg;
		public GImage iconNode;
		public GTextField countLabel;

		public const string URL = "ui://ga8a8pe0h27612";

		public ShopProductGemNode()
		{
		}

		public static ShopProductGemNode CreateInstance()
		{
			return (ShopProductGemNode)UIPackage.CreateObject("ShopProductUI", "ShopProductGemNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			// The icon is cast to GImage, so a loader placed at index 1 in the package would make
			// this throw.
			iconNode = (GImage)GetChildAt(1);
			countLabel = (GTextField)GetChildAt(2);
		}
	}
}
