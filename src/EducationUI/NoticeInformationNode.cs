/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A notice that wraps an info node and plays a transition.
	/// </summary>
	public class NoticeInformationNode : GLabel
	{
		public NoticeInfoNode infoNode;
		public Transition playAni;

		public const string URL = "ui://i5c3g3lstj1utadivz";

		public static NoticeInformationNode CreateInstance()
		{
			return (NoticeInformationNode)UIPackage.CreateObject("EducationUI", "NoticeInformationNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must be a NoticeInfoNode instance for this cast to work.
			infoNode = (NoticeInfoNode)GetChildAt(0);
			playAni = GetTransitionAt(0);
		}
	}
}
