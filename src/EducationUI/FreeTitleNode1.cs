/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A title holder; child 0 is unbound.
	/// </summary>
	public class FreeTitleNode1 : GComponent
	{
		public GTextField title;

		public const string URL = "ui://i5c3g3lsew0stadj0p";

		public static FreeTitleNode1 CreateInstance()
		{
			return (FreeTitleNode1)UIPackage.CreateObject("EducationUI", "FreeTitleNode1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The text field must stay at index 1.
			title = (GTextField)GetChildAt(1);
		}
	}
}
