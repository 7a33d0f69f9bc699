/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace TestUI
{
	public class TestListClippingNode : GComponent
	{
		public GGraph background;
		public GList list;
		public GGraph maskGraph;

		public const string URL = "ui://szy81fhdwjnxd";

		public TestListClippingNode()
		{
		}

		public static TestListClippingNode CreateInstance()
		{
			return (TestListClippingNode)UIPackage.CreateObject("TestUI", "TestListClippingNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 and 2 are both GGraph; a swap between them goes unnoticed, while moving
			// the list throws.
			background = (GGraph)GetChildAt(0);
			list = (GList)GetChildAt(1);
			maskGraph = (GGraph)GetChildAt(2);
		}
	}
}
