/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	public class IAPTransactionGetNode : GComponent
	{
		public GTextField titleLabel;
		public GList list;
		public GButton getBtn;
		public GRichTextField contentLabel;

		public const string URL = "ui://qplaitbvs3i4tadiz3";

		public static IAPTransactionGetNode CreateInstance()
		{
			return (IAPTransactionGetNode)UIPackage.CreateObject("CommonUI", "IAPTransactionGetNode");
		}

		/// <summary>
		/// Calls the base first because it builds the children that the lookups below read by
		/// display-list index.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indexes 0 and 1 hold children with no field here, and a child of another type at any
			// listed index makes its cast throw.
			titleLabel = (GTextField)GetChildAt(2);
			list = (GList)GetChildAt(3);
			getBtn = (GButton)GetChildAt(4);
			contentLabel = (GRichTextField)GetChildAt(5);
		}
	}
}
