/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace TestUI
{
	public class TestCellNode : GButton
	{
		public GImage bg;

		public const string URL = "ui://szy81fhdojsc1";

		public TestCellNode()
		{
		}

		public static TestCellNode CreateInstance()
		{
			return (TestCellNode)UIPackage.CreateObject("TestUI", "TestCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must stay a GImage in the editor, or this cast throws.
			bg = (GImage)GetChildAt(0);
		}
	}
}
