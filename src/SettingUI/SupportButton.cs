/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	public class SupportButton : GButton
	{
		public GImage bg;

		public const string URL = "ui://oo5yv8k9cabzc";

		public SupportButton()
		{
		}

		public static SupportButton CreateInstance()
		{
			return (SupportButton)UIPackage.CreateObject("SettingUI", "SupportButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Only child 0 is bound; it must stay a GImage in the editor.
			bg = (GImage)GetChildAt(0);
		}
	}
}
