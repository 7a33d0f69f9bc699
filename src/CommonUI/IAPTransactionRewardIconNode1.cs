/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	/// <summary>
	/// Reward cell with a background, an icon loader and two text fields, which
	/// IAPTransactionRewardIconNode wraps as its cellNode.
	/// </summary>
	public class IAPTransactionRewardIconNode1 : GComponent
	{
		public GImage bg;
		public GLoader iconNode;
		public GTextField countLabel;
		public GTextField nameLabel;

		public const string URL = "ui://qplaitbvs3i4tadizc";

		public static IAPTransactionRewardIconNode1 CreateInstance()
		{
			return (IAPTransactionRewardIconNode1)UIPackage.CreateObject("CommonUI", "IAPTransactionRewardIconNode1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The fields take children 0 to 3 in order, so reordering children in the layout means
			// reordering these indexes too.
			bg = (GImage)GetChildAt(0);
			iconNode = (GLoader)GetChildAt(1);
			countLabel = (GTextField)GetChildAt(2);
			nameLabel = (GTextField)GetChildAt(3);
		}
	}
}
