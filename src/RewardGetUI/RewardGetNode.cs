/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace RewardGetUI
{
	public class RewardGetNode : GComponent
	{
		public GTextField titleLabel;
		public GList list;
		public GButton getBtn;

		public const string URL = "ui://9ejfr4ekokj55";

		public RewardGetNode()
		{
		}

		public static RewardGetNode CreateInstance()
		{
			return (RewardGetNode)UIPackage.CreateObject("RewardGetUI", "RewardGetNode");
		}

		/// <summary>
		/// base.ConstructFromXML creates the children, so the lookups by index must come after it.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 and 1 are not bound.
			titleLabel = (GTextField)GetChildAt(2);
			list = (GList)GetChildAt(3);
			getBtn = (GButton)GetChildAt(4);
		}
	}
}
