/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A label with background and title text.
	/// </summary>
	public class NoticeInfoNode : GLabel
	{
		public GImage bg;
		public GTextField titleLabel;

		public const string URL = "ui://i5c3g3lstj1utadiw0";

		public static NoticeInfoNode CreateInstance()
		{
			return (NoticeInfoNode)UIPackage.CreateObject("EducationUI", "NoticeInfoNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Both children bind by index 0 and 1.
			bg = (GImage)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
		}
	}
}
