/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	/// <summary>
	/// Wrapper holding the settings panel between two close buttons, one at each end of its child
	/// list.
	/// </summary>
	public class SettingAdapterNode : GComponent
	{
		public GButton fullScreenCloseButton;
		public SettingNode mainNode;
		public GButton closeButton;

		public const string URL = "ui://oo5yv8k9h7o83";

		public SettingAdapterNode()
		{
		}

		public static SettingAdapterNode CreateInstance()
		{
			return (SettingAdapterNode)UIPackage.CreateObject("SettingUI", "SettingAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			fullScreenCloseButton = (GButton)GetChildAt(0);
			// Index 1 must be created as SettingNode, which requires SettingUIBinder to have
			// registered that URL first; otherwise the cast throws.
			mainNode = (SettingNode)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
		}
	}
}
