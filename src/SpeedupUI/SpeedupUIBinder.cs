/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace SpeedupUI
{
	public class SpeedupUIBinder
	{
		public SpeedupUIBinder()
		{
		}

		/// <summary>
		/// Run before any SpeedupUI object is created, so each package item is built as its typed
		/// class.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(SpeedupAdapterNode.URL, typeof(SpeedupAdapterNode));
			UIObjectFactory.SetPackageItemExtension(SpeedupNode.URL, typeof(SpeedupNode));
			UIObjectFactory.SetPackageItemExtension(SpeedupDoubleUpButton.URL, typeof(SpeedupDoubleUpButton));
			UIObjectFactory.SetPackageItemExtension(SpeedupTripleUPButton.URL, typeof(SpeedupTripleUPButton));
			UIObjectFactory.SetPackageItemExtension(SpeedupMainNode.URL, typeof(SpeedupMainNode));
		}
	}
}
