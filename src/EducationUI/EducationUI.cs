/*
 * Ties three EducationUI package components to typed classes. Each CreateInstance asks UIPackage
 * for a component by package and component name. Each ConstructFromXML lets the base build the
 * children, then stores chosen children, controllers and transitions in public fields by position.
 * The casts succeed only if each class was registered for its URL with
 * UIObjectFactory.SetPackageItemExtension before the object is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SheepNode5 : GComponent
	{
		public Controller status;
		public GMovieClip cutAni;
		public GMovieClip growAni1;
		public GMovieClip growAni2;
		public GMovieClip holdAni;
		public GMovieClip dropAni;
		public const string URL = "ui://i5c3g3lsmlqotadj2a";

		public static SheepNode5 CreateInstance()
		{
			return (SheepNode5)UIPackage.CreateObject("EducationUI","SheepNode5");
		}

		public override void ConstructFromXML(XML xml)
		{
			// The base call has to come first because it creates the children, controllers and
			// transitions; every index below must match the component's child order in the
			// package, or the cast throws.
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			cutAni = (GMovieClip)GetChildAt(0);
			growAni1 = (GMovieClip)GetChildAt(1);
			growAni2 = (GMovieClip)GetChildAt(2);
			holdAni = (GMovieClip)GetChildAt(3);
			dropAni = (GMovieClip)GetChildAt(4);
		}
	}
}
namespace EducationUI
{
	public class SpeedupEftNode : GComponent
	{
		public Controller status;
		public GLoader aniNode;
		public Transition ani;
		public const string URL = "ui://i5c3g3lsry1mtadj3g";

		public static SpeedupEftNode CreateInstance()
		{
			return (SpeedupEftNode)UIPackage.CreateObject("EducationUI","SpeedupEftNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			aniNode = (GLoader)GetChildAt(0);
			ani = GetTransitionAt(0);
		}
	}
}
namespace EducationUI
{
	public class TargetNode : GComponent
	{
		public GGraph polygon1;
		public GGraph polygon2;
		public GGraph circle2;
		public GGraph sa1;
		public const string URL = "ui://i5c3g3lsmo68tadixy";

		public static TargetNode CreateInstance()
		{
			return (TargetNode)UIPackage.CreateObject("EducationUI","TargetNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is never stored, so binding starts at index 1 and the four fields take
			// children 1 to 4.
			polygon1 = (GGraph)GetChildAt(1);
			polygon2 = (GGraph)GetChildAt(2);
			circle2 = (GGraph)GetChildAt(3);
			sa1 = (GGraph)GetChildAt(4);
		}
	}
}
