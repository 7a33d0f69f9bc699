/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace TestUI
{
	public class TestMAdapterNode : GComponent
	{
		public GButton closeButton;
		public GList list;
		public GTextField versionLabel;

		public const string URL = "ui://szy81fhdojsc0";

		public TestMAdapterNode()
		{
		}

		public static TestMAdapterNode CreateInstance()
		{
			return (TestMAdapterNode)UIPackage.CreateObject("TestUI", "TestMAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices must follow the editor order; each cast throws if the child type at that
			// position changes.
			closeButton = (GButton)GetChildAt(0);
			list = (GList)GetChildAt(1);
			versionLabel = (GTextField)GetChildAt(2);
		}
	}
}
