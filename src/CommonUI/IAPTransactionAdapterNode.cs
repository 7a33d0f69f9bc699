/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	/// <summary>
	/// The full-screen wrapper for the purchase reward window.
	/// </summary>
	public class IAPTransactionAdapterNode : GComponent
	{
		public GButton fullScreenCloseButton;
		public IAPTransactionGetNode mainNode;

		public const string URL = "ui://qplaitbvs3i4tadiz2";

		/// <summary>
		/// The cast succeeds only after CommonUIBinder.BindAll has registered this URL.
		/// </summary>
		public static IAPTransactionAdapterNode CreateInstance()
		{
			return (IAPTransactionAdapterNode)UIPackage.CreateObject("CommonUI", "IAPTransactionAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are fetched by display index, so reordering children in the editor breaks
			// these casts.
			fullScreenCloseButton = (GButton)GetChildAt(0);
			mainNode = (IAPTransactionGetNode)GetChildAt(1);
		}
	}
}
