/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	/// <summary>
	/// Button extension whose child fields are bound by position, so reordering children in the
	/// package editor changes what each cast receives.
	/// </summary>
	public class MusicComboBoxButton : GButton
	{
		public GImage bg;
		public GImage bg1;
		public GImage getIcon;
		public GTextField titleLabel;
		public GGroup titleGroup;

		public const string URL = "ui://oo5yv8k9cabz9";

		public MusicComboBoxButton()
		{
		}

		public static MusicComboBoxButton CreateInstance()
		{
			return (MusicComboBoxButton)UIPackage.CreateObject("SettingUI", "MusicComboBoxButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			// Base construction creates the children; reading them before this call would find
			// none.
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			bg1 = (GImage)GetChildAt(1);
			getIcon = (GImage)GetChildAt(2);
			titleLabel = (GTextField)GetChildAt(3);
			// Child 4 is skipped, so the group comes from index 5; any other type at that index
			// makes the cast throw.
			titleGroup = (GGroup)GetChildAt(5);
		}
	}
}
