/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	/// <summary>
	/// SettingNode binds two children of this type.
	/// </summary>
	public class RestoreButton : GButton
	{
		public GImage bg;

		public const string URL = "ui://oo5yv8k9cabzb";

		public RestoreButton()
		{
		}

		/// <summary>
		/// Cast fails unless SettingUIBinder.BindAll ran before the object is created.
		/// </summary>
		public static RestoreButton CreateInstance()
		{
			return (RestoreButton)UIPackage.CreateObject("SettingUI", "RestoreButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
		}
	}
}
