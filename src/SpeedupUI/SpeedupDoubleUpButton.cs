/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SpeedupUI
{
	/// <summary>
	/// Button extension with one controller plus a background and a text field.
	/// </summary>
	public class SpeedupDoubleUpButton : GButton
	{
		public Controller status;
		public GImage bg;
		public GTextField title1;

		public const string URL = "ui://iaxdvfonry1md";

		public SpeedupDoubleUpButton()
		{
		}

		public static SpeedupDoubleUpButton CreateInstance()
		{
			return (SpeedupDoubleUpButton)UIPackage.CreateObject("SpeedupUI", "SpeedupDoubleUpButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 is read from its own list, independent of the child indices.
			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			// Child 1 is unbound, so title1 is read from index 2.
			title1 = (GTextField)GetChildAt(2);
		}
	}
}
