/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	public class UserNameNode : GButton
	{
		public GImage bg;
		public GTextInput userNameLabel;
		public GTextField tipsLabel;

		public const string URL = "ui://oo5yv8k9flbxf";

		public UserNameNode()
		{
		}

		public static UserNameNode CreateInstance()
		{
			return (UserNameNode)UIPackage.CreateObject("SettingUI", "UserNameNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			// Child 1 is skipped; index 2 must be an input text field or the cast throws.
			userNameLabel = (GTextInput)GetChildAt(2);
			tipsLabel = (GTextField)GetChildAt(3);
		}
	}
}
