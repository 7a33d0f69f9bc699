/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// The field keeps the name titile as spelled.
	/// </summary>
	public class LevelUpBtn : GButton
	{
		public GTextField titile;

		public const string URL = "ui://i5c3g3lslv78tadiy3";

		public static LevelUpBtn CreateInstance()
		{
			return (LevelUpBtn)UIPackage.CreateObject("EducationUI", "LevelUpBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 1 is bound; child 0 is left unbound.
			titile = (GTextField)GetChildAt(1);
		}
	}
}
