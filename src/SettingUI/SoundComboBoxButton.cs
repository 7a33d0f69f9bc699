/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	/// <summary>
	/// Button extension whose child layout matches MusicComboBoxButton: index 4 is unbound, and the
	/// other children come from the indices read below.
	/// </summary>
	public class SoundComboBoxButton : GButton
	{
		public GImage bg;
		public GImage bg1;
		public GImage getIcon;
		public GTextField titleLabel;
		public GGroup titleGroup;

		public const string URL = "ui://oo5yv8k9cabza";

		public SoundComboBoxButton()
		{
		}

		public static SoundComboBoxButton CreateInstance()
		{
			return (SoundComboBoxButton)UIPackage.CreateObject("SettingUI", "SoundComboBoxButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			// Must precede the GetChildAt calls, which read children that base construction
			// builds.
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			bg1 = (GImage)GetChildAt(1);
			getIcon = (GImage)GetChildAt(2);
			titleLabel = (GTextField)GetChildAt(3);
			// Index 5 holds the group; the unbound index 4 keeps this offset.
			titleGroup = (GGroup)GetChildAt(5);
		}
	}
}
