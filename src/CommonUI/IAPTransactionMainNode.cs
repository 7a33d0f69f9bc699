/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	/// <summary>
	/// The outermost purchase reward layer, holding only the adapter.
	/// </summary>
	public class IAPTransactionMainNode : GComponent
	{
		public IAPTransactionAdapterNode adapterNode;

		public const string URL = "ui://qplaitbvs3i4tadizb";

		public static IAPTransactionMainNode CreateInstance()
		{
			return (IAPTransactionMainNode)UIPackage.CreateObject("CommonUI", "IAPTransactionMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must be an IAPTransactionAdapterNode instance, or this cast throws.
			adapterNode = (IAPTransactionAdapterNode)GetChildAt(0);
		}
	}
}
