/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A plain component with one transition.
	/// </summary>
	public class FreeNode2 : GComponent
	{
		public Transition ani;

		public const string URL = "ui://i5c3g3lsew0stadj0r";

		public static FreeNode2 CreateInstance()
		{
			return (FreeNode2)UIPackage.CreateObject("EducationUI", "FreeNode2");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Transition 0 is the one exposed.
			ani = GetTransitionAt(0);
		}
	}
}
