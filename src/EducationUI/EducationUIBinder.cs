/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace EducationUI
{
	/// <summary>
	/// Registers the EducationUI package's item URLs with FairyGUI's object factory so each item is
	/// built as its matching subclass, whose ConstructFromXML then fills typed fields from its
	/// children.
	/// </summary>
	public class EducationUIBinder
	{
		/// <summary>
		/// Run this before creating any of these items, whether directly through CreateInstance or
		/// as a child of another component; for example, AdPropNode1 casts its child 0 to
		/// AdPropBarNode, which only works if the AdPropBarNode entry below is already registered.
		/// </summary>
		public static void BindAll()
		{
			// All URLs share one prefix and differ in the item part, and each must equal the URL
			// constant of the class it maps, as BuoyNode's entry matches its constant.
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3ls7xqrtadiwy", typeof(EducationAdapterNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsew0stadj0o", typeof(FreeNode1));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsew0stadj0p", typeof(FreeTitleNode1));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsew0stadj0r", typeof(FreeNode2));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsew0stadj0u", typeof(ResourceNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsgwnt0", typeof(EducationNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lslv78tadiy1", typeof(LevelExpBarNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lslv78tadiy3", typeof(LevelUpBtn));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lslv78tadiy4", typeof(TopNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lslv78tadiy9", typeof(MenuScrollBarNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lslv78tadiya", typeof(MenuCellNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj20", typeof(AdPropNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj23", typeof(AdPropNode1));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj24", typeof(AdPropBarNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj25", typeof(AdGoldBtn));
			// SheepNode1 to SheepNode4 have the same fields and child indexes, yet each needs its
			// own entry because the mapping is keyed by item URL, not by shape.
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj26", typeof(SheepNode1));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj27", typeof(SheepNode2));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj28", typeof(SheepNode3));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj29", typeof(SheepNode4));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmlqotadj2a", typeof(SheepNode5));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmo68tadixx", typeof(FireNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmo68tadixy", typeof(TargetNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsmv5btadj1i", typeof(GoldDropNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsof13tadiy0", typeof(FishNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsof13tadiy1", typeof(BuoyNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsry1mtadj35", typeof(MenuNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsry1mtadj39", typeof(EducationGuideNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsry1mtadj3g", typeof(SpeedupEftNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lstj1utadivz", typeof(NoticeInformationNode));
			UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lstj1utadiw0", typeof(NoticeInfoNode));
		}
	}
}
