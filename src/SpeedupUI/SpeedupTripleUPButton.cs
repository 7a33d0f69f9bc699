/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SpeedupUI
{
	public class SpeedupTripleUPButton : GButton
	{
		public Controller countColorStatus;
		public GImage bg;

		public const string URL = "ui://iaxdvfonry1mg";

		public SpeedupTripleUPButton()
		{
		}

		public static SpeedupTripleUPButton CreateInstance()
		{
			return (SpeedupTripleUPButton)UIPackage.CreateObject("SpeedupUI", "SpeedupTripleUPButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 and child 0 are separate lists, so both indices start at zero.
			countColorStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
		}
	}
}
