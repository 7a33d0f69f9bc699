/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A label with one transition.
	/// </summary>
	public class FreeNode1 : GLabel
	{
		public Transition ani;

		public const string URL = "ui://i5c3g3lsew0stadj0o";

		public static FreeNode1 CreateInstance()
		{
			return (FreeNode1)UIPackage.CreateObject("EducationUI", "FreeNode1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Transition 0 is the only one bound.
			ani = GetTransitionAt(0);
		}
	}
}
