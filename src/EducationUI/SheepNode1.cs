/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// Holds one status controller and five movie clips for cut, two grow stages, hold and drop,
	/// bound to children 0 to 4 in that order.
	/// </summary>
	public class SheepNode1 : GComponent
	{
		public Controller status;
		public GMovieClip cutAni;
		public GMovieClip growAni1;
		public GMovieClip growAni2;
		public GMovieClip holdAni;
		public GMovieClip dropAni;

		public const string URL = "ui://i5c3g3lsmlqotadj26";

		public static SheepNode1 CreateInstance()
		{
			return (SheepNode1)UIPackage.CreateObject("EducationUI", "SheepNode1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// A child at indexes 0 to 4 that is not a movie clip makes its cast throw.
			status = GetControllerAt(0);
			cutAni = (GMovieClip)GetChildAt(0);
			growAni1 = (GMovieClip)GetChildAt(1);
			growAni2 = (GMovieClip)GetChildAt(2);
			holdAni = (GMovieClip)GetChildAt(3);
			dropAni = (GMovieClip)GetChildAt(4);
		}
	}
}
