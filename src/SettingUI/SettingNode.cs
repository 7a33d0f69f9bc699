/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	/// <summary>
	/// Settings panel with one controller and nine bound children at indices 1 to 9, while child 0
	/// is left unbound.
	/// </summary>
	public class SettingNode : GComponent
	{
		public Controller status;
		public GImage bg;
		public GTextField languageLabel;
		public LanguageComboBoxNode languageBtn;
		public MusicComboBoxButton musicBtn;
		public SoundComboBoxButton soundBtn;
		public RestoreButton restireBtn;
		public RestoreButton cancelSubscriptionBtn;
		public SupportButton supportBtn;
		public UserNameNode userNameNode;

		public const string URL = "ui://oo5yv8k9l1yb0";

		public SettingNode()
		{
		}

		public static SettingNode CreateInstance()
		{
			return (SettingNode)UIPackage.CreateObject("SettingUI", "SettingNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers have their own index list, so controller 0 is unrelated to the unbound
			// child 0.
			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(1);
			languageLabel = (GTextField)GetChildAt(2);
			languageBtn = (LanguageComboBoxNode)GetChildAt(3);
			musicBtn = (MusicComboBoxButton)GetChildAt(4);
			soundBtn = (SoundComboBoxButton)GetChildAt(5);
			restireBtn = (RestoreButton)GetChildAt(6);
			// Two children share the RestoreButton class; only their positions, 6 for restireBtn
			// and 7 for cancelSubscriptionBtn, tell them apart.
			cancelSubscriptionBtn = (RestoreButton)GetChildAt(7);
			supportBtn = (SupportButton)GetChildAt(8);
			// Index 9 is the last child read, so the package item needs at least ten children.
			userNameNode = (UserNameNode)GetChildAt(9);
		}
	}
}
