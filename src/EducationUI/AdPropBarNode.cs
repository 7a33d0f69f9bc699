/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// A progress bar exposing its background image.
	/// </summary>
	public class AdPropBarNode : GProgressBar
	{
		public GImage bg;

		public const string URL = "ui://i5c3g3lsmlqotadj24";

		public static AdPropBarNode CreateInstance()
		{
			return (AdPropBarNode)UIPackage.CreateObject("EducationUI", "AdPropBarNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is assumed to be the background; GProgressBar still finds its bar by name.
			bg = (GImage)GetChildAt(0);
		}
	}
}
