/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace SettingUI
{
	/// <summary>
	/// Maps every SettingUI item URL to its extension class through the FairyGUI object factory.
	/// </summary>
	public class SettingUIBinder
	{
		public SettingUIBinder()
		{
		}

		/// <summary>
		/// Must run before any SettingUI item is created, or the items are built as plain
		/// components and the casts in CreateInstance and ConstructFromXML throw; the order of the
		/// calls within it does not matter.
		/// </summary>
		public static void BindAll()
		{
			// This class is registered by a literal URL string, which has to match the item's id
			// in the package.
			UIObjectFactory.SetPackageItemExtension("ui://oo5yv8k9cabz4", typeof(LanguageComboBoxNodeItem));
			UIObjectFactory.SetPackageItemExtension(LanguageComboBoxNodePopup.URL, typeof(LanguageComboBoxNodePopup));
			// A literal URL again; SettingNode's languageBtn cast relies on this entry.
			UIObjectFactory.SetPackageItemExtension("ui://oo5yv8k9cabz6", typeof(LanguageComboBoxNode));
			UIObjectFactory.SetPackageItemExtension(MusicComboBoxButton.URL, typeof(MusicComboBoxButton));
			UIObjectFactory.SetPackageItemExtension(SoundComboBoxButton.URL, typeof(SoundComboBoxButton));
			UIObjectFactory.SetPackageItemExtension(RestoreButton.URL, typeof(RestoreButton));
			UIObjectFactory.SetPackageItemExtension(SupportButton.URL, typeof(SupportButton));
			UIObjectFactory.SetPackageItemExtension(UserNameNode.URL, typeof(UserNameNode));
			UIObjectFactory.SetPackageItemExtension(SettingAdapterNode.URL, typeof(SettingAdapterNode));
			UIObjectFactory.SetPackageItemExtension(SettingNode.URL, typeof(SettingNode));
			UIObjectFactory.SetPackageItemExtension(SettingMainNode.URL, typeof(SettingMainNode));
		}
	}
}
