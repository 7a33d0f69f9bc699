/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace TestUI
{
	public class TestClippingCellNode : GComponent
	{
		public GGraph background;
		public GGraph graph;

		public const string URL = "ui://szy81fhdwjnxe";

		public TestClippingCellNode()
		{
		}

		public static TestClippingCellNode CreateInstance()
		{
			return (TestClippingCellNode)UIPackage.CreateObject("TestUI", "TestClippingCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Both children are GGraph, so swapping them in the editor swaps the fields without
			// any error.
			background = (GGraph)GetChildAt(0);
			graph = (GGraph)GetChildAt(1);
		}
	}
}
