/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SpeedupUI
{
	public class SpeedupMainNode : GComponent
	{
		public SpeedupAdapterNode adapterNode;

		public const string URL = "ui://iaxdvfonry1mi";

		public SpeedupMainNode()
		{
		}

		public static SpeedupMainNode CreateInstance()
		{
			return (SpeedupMainNode)UIPackage.CreateObject("SpeedupUI", "SpeedupMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Needs SpeedupAdapterNode registered; SpeedupUIBinder.BindAll must run before this
			// component is created.
			adapterNode = (SpeedupAdapterNode)GetChildAt(0);
		}
	}
}
