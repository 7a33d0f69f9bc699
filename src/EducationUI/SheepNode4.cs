/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// Status controller plus cut, grow, hold and drop movie clips, matching the other numbered
	/// sheep classes field for field.
	/// </summary>
	public class SheepNode4 : GComponent
	{
		public Controller status;
		public GMovieClip cutAni;
		public GMovieClip growAni1;
		public GMovieClip growAni2;
		public GMovieClip holdAni;
		public GMovieClip dropAni;

		public const string URL = "ui://i5c3g3lsmlqotadj29";

		public static SheepNode4 CreateInstance()
		{
			return (SheepNode4)UIPackage.CreateObject("EducationUI", "SheepNode4");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child indexes 0 to 4 run without gaps, so inserting a child in the layout before the
			// drop clip shifts every later field.
			status = GetControllerAt(0);
			cutAni = (GMovieClip)GetChildAt(0);
			growAni1 = (GMovieClip)GetChildAt(1);
			growAni2 = (GMovieClip)GetChildAt(2);
			holdAni = (GMovieClip)GetChildAt(3);
			dropAni = (GMovieClip)GetChildAt(4);
		}
	}
}
