/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// An experience progress bar with its background.
	/// </summary>
	public class LevelExpBarNode : GProgressBar
	{
		public GImage bg;

		public const string URL = "ui://i5c3g3lslv78tadiy1";

		public static LevelExpBarNode CreateInstance()
		{
			return (LevelExpBarNode)UIPackage.CreateObject("EducationUI", "LevelExpBarNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must stay the background image.
			bg = (GImage)GetChildAt(0);
		}
	}
}
