/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace ShopProductUI
{
	public class ShopProductMainNode : GComponent
	{
		public GImage bg;
		public ShopProductAdapterNode adapterNode;

		public const string URL = "ui://ga8a8pe0qqb013";

		public ShopProductMainNode()
		{
		}

		public static ShopProductMainNode CreateInstance()
		{
			return (ShopProductMainNode)UIPackage.CreateObject("ShopProductUI", "ShopProductMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			// Child 1 must be a registered ShopProductAdapterNode; ShopProductUIBinder.BindAll has
			// to run before this is created.
			adapterNode = (ShopProductAdapterNode)GetChildAt(1);
		}
	}
}
