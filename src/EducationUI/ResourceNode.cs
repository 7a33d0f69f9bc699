/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class ResourceNode : GLabel
	{
		public Controller addStatus;
		public GImage bg;
		public GButton addBtn;
		public GTextField countLabel;
		public GGraph iconNode;

		public const string URL = "ui://i5c3g3lsew0stadj0u";

		public static ResourceNode CreateInstance()
		{
			return (ResourceNode)UIPackage.CreateObject("EducationUI", "ResourceNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// addStatus is controller 0, which is counted apart from children.
			addStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			// Child 1 has no field, so addBtn reads index 2, and iconNode at 4 is a GGraph, so the
			// cast throws if the layout swaps it for a loader or image.
			addBtn = (GButton)GetChildAt(2);
			countLabel = (GTextField)GetChildAt(3);
			iconNode = (GGraph)GetChildAt(4);
		}
	}
}
