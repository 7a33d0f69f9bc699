/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	public class LanguageComboBoxNodePopup : GComponent
	{
		public GList list;

		public const string URL = "ui://oo5yv8k9cabz5";

		public LanguageComboBoxNodePopup()
		{
		}

		public static LanguageComboBoxNodePopup CreateInstance()
		{
			return (LanguageComboBoxNodePopup)UIPackage.CreateObject("SettingUI", "LanguageComboBoxNodePopup");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is skipped; the list sits at index 1 and moves if the editor order changes.
			list = (GList)GetChildAt(1);
		}
	}
}
