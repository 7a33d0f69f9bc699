/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace CommonUI
{
	/// <summary>
	/// Maps item URLs of the CommonUI package to the classes FairyGUI should build for them, so
	/// that package objects come out as those subclasses with their typed child fields filled.
	/// </summary>
	public class CommonUIBinder
	{
		/// <summary>
		/// Must run before any of these items is created, including as a child inside another
		/// component, because each class's CreateInstance casts the created object to its own type
		/// and that cast throws if this mapping was not in place.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvf4hwtago", typeof(AlertSureAdapterNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvg7oo0", typeof(AlertAdapterNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvm3bp1c", typeof(AlertCancelButton));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvm5umta7d", typeof(AlertContentNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tah7", typeof(IncomeCountNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tah8", typeof(EffectPoolNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tah9", typeof(LocusAnimationNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3taha", typeof(ObjectLocusNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tahb", typeof(ObjectNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpfu211", typeof(AlertConfirmButton));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqqb0tadiyk", typeof(AlertSurePopupNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqqb0tadiyl", typeof(AlertNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs3i4tadiz2", typeof(IAPTransactionAdapterNode));
			// Each URL here equals the URL constant of the class it registers, for example
			// IAPTransactionGetNode, so changing one without the other breaks the mapping for that
			// item.
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs3i4tadiz3", typeof(IAPTransactionGetNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs3i4tadiz6", typeof(IAPTransactionRewardIconNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs3i4tadizb", typeof(IAPTransactionMainNode));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs3i4tadizc", typeof(IAPTransactionRewardIconNode1));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvvhr8tadiym", typeof(CollectPiggyBankButton));
			UIObjectFactory.SetPackageItemExtension("ui://qplaitbvvhr8tadiyo", typeof(CollectBarNode));
		}
	}
}
