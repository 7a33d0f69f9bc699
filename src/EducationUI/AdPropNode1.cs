/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class AdPropNode1 : GButton
	{
		public Controller status;
		public AdPropBarNode barNode;
		public GTextField timeLabel;
		public GTextField titleLabel;

		public const string URL = "ui://i5c3g3lsmlqotadj23";

		public static AdPropNode1 CreateInstance()
		{
			return (AdPropNode1)UIPackage.CreateObject("EducationUI", "AdPropNode1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			// barNode is the AdPropBarNode progress bar, so its value and maximum come from
			// GProgressBar.
			barNode = (AdPropBarNode)GetChildAt(0);
			timeLabel = (GTextField)GetChildAt(1);
			// Child 2 has no field, so titleLabel reads index 3, and inserting or removing a child
			// before it shifts this index.
			titleLabel = (GTextField)GetChildAt(3);
		}
	}
}
