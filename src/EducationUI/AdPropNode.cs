/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class AdPropNode : GButton
	{
		public Controller status;
		public GImage bg;
		public GImage iconNode;
		public GTextField titleLabel1;
		public GTextField titleLabel2;
		public GTextField timeLabel;

		public const string URL = "ui://i5c3g3lsmlqotadj20";

		public static AdPropNode CreateInstance()
		{
			return (AdPropNode)UIPackage.CreateObject("EducationUI", "AdPropNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller indexes are counted apart from child indexes, so controller 0 and child 0
			// below are unrelated.
			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			// iconNode is typed as GImage, not GLoader, so if the layout swaps this child for a
			// loader the cast throws; children 0 to 4 all have fields.
			iconNode = (GImage)GetChildAt(1);
			titleLabel1 = (GTextField)GetChildAt(2);
			titleLabel2 = (GTextField)GetChildAt(3);
			timeLabel = (GTextField)GetChildAt(4);
		}
	}
}
