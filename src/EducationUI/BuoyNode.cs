/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A float image with a looping-style transition.
	/// </summary>
	public class BuoyNode : GComponent
	{
		public GLoader imageNode;
		public Transition ani;

		public const string URL = "ui://i5c3g3lsof13tadiy1";

		public static BuoyNode CreateInstance()
		{
			return (BuoyNode)UIPackage.CreateObject("EducationUI", "BuoyNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			imageNode = (GLoader)GetChildAt(0);
			// The image is child 0 and the animation transition 0.
			ani = GetTransitionAt(0);
		}
	}
}
