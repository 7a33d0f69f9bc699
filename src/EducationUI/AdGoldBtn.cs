/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A button whose first transition is exposed for playback.
	/// </summary>
	public class AdGoldBtn : GButton
	{
		public Transition ani;

		public const string URL = "ui://i5c3g3lsmlqotadj25";

		public static AdGoldBtn CreateInstance()
		{
			return (AdGoldBtn)UIPackage.CreateObject("EducationUI", "AdGoldBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Transition index 0 must be the intended animation.
			ani = GetTransitionAt(0);
		}
	}
}
