/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace EducationmainUI
{
	public class EducationmainUIBinder
	{
		/// <summary>
		/// Registers nothing; no item in this package has a custom class.
		/// </summary>
		public static void BindAll()
		{
		}
	}
}
