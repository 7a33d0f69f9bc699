/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A scroll bar exposing its track and grip.
	/// </summary>
	public class MenuScrollBarNode : GScrollBar
	{
		public GGraph bar;
		public GButton grip;

		public const string URL = "ui://i5c3g3lslv78tadiy9";

		public static MenuScrollBarNode CreateInstance()
		{
			return (MenuScrollBarNode)UIPackage.CreateObject("EducationUI", "MenuScrollBarNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is unbound; bar and grip must stay at 1 and 2.
			bar = (GGraph)GetChildAt(1);
			grip = (GButton)GetChildAt(2);
		}
	}
}
