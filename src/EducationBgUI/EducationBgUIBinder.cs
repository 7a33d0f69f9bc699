/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace EducationBgUI
{
	public class EducationBgUIBinder
	{
		/// <summary>
		/// Only the background node is registered in this package.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://7h9qul18g3syb", typeof(EducationBgNode));
		}
	}
}
