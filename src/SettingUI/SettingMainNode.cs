/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SettingUI
{
	public class SettingMainNode : GComponent
	{
		public SettingAdapterNode adapterNode;

		public const string URL = "ui://oo5yv8k9qqb0r";

		public SettingMainNode()
		{
		}

		public static SettingMainNode CreateInstance()
		{
			return (SettingMainNode)UIPackage.CreateObject("SettingUI", "SettingMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must be a SettingAdapterNode whose extension is registered before this
			// component is built.
			adapterNode = (SettingAdapterNode)GetChildAt(0);
		}
	}
}
