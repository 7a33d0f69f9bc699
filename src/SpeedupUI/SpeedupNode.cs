/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SpeedupUI
{
	/// <summary>
	/// Panel with one controller, five bound children and one transition, each list indexed
	/// separately.
	/// </summary>
	public class SpeedupNode : GComponent
	{
		public Controller adStatus;
		public GImage titleNode;
		public GImage bg;
		public GTextField titleLabel;
		public SpeedupDoubleUpButton doubleBtn;
		public SpeedupTripleUPButton tripleBtn;
		public Transition showAni;

		public const string URL = "ui://iaxdvfonry1ma";

		public SpeedupNode()
		{
		}

		public static SpeedupNode CreateInstance()
		{
			return (SpeedupNode)UIPackage.CreateObject("SpeedupUI", "SpeedupNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller index 0, unrelated to child 0 read on the next line.
			adStatus = GetControllerAt(0);
			titleNode = (GImage)GetChildAt(0);
			// Child 1 is skipped, so the background comes from index 2.
			bg = (GImage)GetChildAt(2);
			titleLabel = (GTextField)GetChildAt(3);
			doubleBtn = (SpeedupDoubleUpButton)GetChildAt(4);
			tripleBtn = (SpeedupTripleUPButton)GetChildAt(5);
			// Transitions have their own index list; showAni is transition 0 and is only fetched
			// here, not played.
			showAni = GetTransitionAt(0);
		}
	}
}
