/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace RewardGetUI
{
	public class RewardGetUIBinder
	{
		public RewardGetUIBinder()
		{
		}

		/// <summary>
		/// Must run before this package's objects are created, or CreateInstance casts a plain
		/// GComponent and throws.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(RewardGetNode.URL, typeof(RewardGetNode));
			UIObjectFactory.SetPackageItemExtension(RewardIconNode.URL, typeof(RewardIconNode));
			UIObjectFactory.SetPackageItemExtension("ui://9ejfr4ekokj59", typeof(RewardGetMainNode));
			UIObjectFactory.SetPackageItemExtension("ui://9ejfr4ekokj5a", typeof(RewardGetAdapterNode));
		}
	}
}
