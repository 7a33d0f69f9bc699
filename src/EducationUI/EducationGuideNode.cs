/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// An overlay used for guided steps.
	/// </summary>
	public class EducationGuideNode : GComponent
	{
		public GGraph guideSa;

		public const string URL = "ui://i5c3g3lsry1mtadj39";

		public static EducationGuideNode CreateInstance()
		{
			return (EducationGuideNode)UIPackage.CreateObject("EducationUI", "EducationGuideNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 and 1 are unbound; guideSa must stay third.
			guideSa = (GGraph)GetChildAt(2);
		}
	}
}
