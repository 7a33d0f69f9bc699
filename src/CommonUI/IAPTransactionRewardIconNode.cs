/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	/// <summary>
	/// A wrapper around one reward cell, used as a list item.
	/// </summary>
	public class IAPTransactionRewardIconNode : GComponent
	{
		public IAPTransactionRewardIconNode1 cellNode;

		public const string URL = "ui://qplaitbvs3i4tadiz6";

		public static IAPTransactionRewardIconNode CreateInstance()
		{
			return (IAPTransactionRewardIconNode)UIPackage.CreateObject("CommonUI", "IAPTransactionRewardIconNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Casting to the inner cell type depends on that URL being registered too.
			cellNode = (IAPTransactionRewardIconNode1)GetChildAt(0);
		}
	}
}
