/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace SpeedupUI
{
	public class SpeedupAdapterNode : GComponent
	{
		public SpeedupNode mainNode;

		public const string URL = "ui://iaxdvfonry1m9";

		public SpeedupAdapterNode()
		{
		}

		public static SpeedupAdapterNode CreateInstance()
		{
			return (SpeedupAdapterNode)UIPackage.CreateObject("SpeedupUI", "SpeedupAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 must be a registered SpeedupNode, or the cast throws.
			mainNode = (SpeedupNode)GetChildAt(0);
		}
	}
}
