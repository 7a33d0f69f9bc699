/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// Shows the amount of a gold drop.
	/// </summary>
	public class GoldDropNode : GComponent
	{
		public GTextField countLabel;

		public const string URL = "ui://i5c3g3lsmv5btadj1i";

		public static GoldDropNode CreateInstance()
		{
			return (GoldDropNode)UIPackage.CreateObject("EducationUI", "GoldDropNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must be the text field.
			countLabel = (GTextField)GetChildAt(0);
		}
	}
}
