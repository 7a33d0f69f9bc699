/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationBgUI
{
	/// <summary>
	/// The background of the main farming and fishing screen.
	/// </summary>
	public class EducationBgNode : GComponent
	{
		public Controller eventStatus;

		public const string URL = "ui://7h9qul18g3syb";

		public static EducationBgNode CreateInstance()
		{
			return (EducationBgNode)UIPackage.CreateObject("EducationBgUI", "EducationBgNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 is read by index, so adding controllers ahead of it changes which one
			// binds here.
			eventStatus = GetControllerAt(0);
		}
	}
}
