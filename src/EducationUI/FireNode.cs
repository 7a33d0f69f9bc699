/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// Holds a loader for the fire image.
	/// </summary>
	public class FireNode : GComponent
	{
		public GLoader imageNode;

		public const string URL = "ui://i5c3g3lsmo68tadixx";

		public static FireNode CreateInstance()
		{
			return (FireNode)UIPackage.CreateObject("EducationUI", "FireNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must remain a loader.
			imageNode = (GLoader)GetChildAt(0);
		}
	}
}
