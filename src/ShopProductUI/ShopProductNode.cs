/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace ShopProductUI
{
	public class ShopProductNode : GComponent
	{
		public GImage titleBg;
		public GTextField title;
		public GList list;

		public const string URL = "ui://ga8a8pe0h276w";

		public ShopProductNode()
		{
		}

		/// <summary>
		/// The cast fails unless the extension was registered.
		/// </summary>
		public static ShopProductNode CreateInstance()
		{
			return (ShopProductNode)UIPackage.CreateObject("ShopProductUI", "ShopProductNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			titleBg = (GImage)GetChildAt(0);
			title = (GTextField)GetChildAt(1);
			// Children are read by editor index; moving the list breaks this cast.
			list = (GList)GetChildAt(2);
		}
	}
}
