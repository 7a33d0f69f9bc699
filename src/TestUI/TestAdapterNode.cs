/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace TestUI
{
	public class TestAdapterNode : GComponent
	{
		public GButton backButton;
		public TestListClippingNode clippingNode;

		public const string URL = "ui://szy81fhdsq6i2";

		public TestAdapterNode()
		{
		}

		public static TestAdapterNode CreateInstance()
		{
			// Throws InvalidCastException if TestUIBinder.BindAll has not run.
			return (TestAdapterNode)UIPackage.CreateObject("TestUI", "TestAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			backButton = (GButton)GetChildAt(0);
			// Needs TestListClippingNode registered first; child order must match the editor.
			clippingNode = (TestListClippingNode)GetChildAt(1);
		}
	}
}
