/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	/// <summary>
	/// Menu row whose controller and thirteen child fields are bound by index in ConstructFromXML.
	/// </summary>
	public class MenuNode : GComponent
	{
		public Controller status;
		public GLoader bg1;
		public GLoader iconNode;
		public GTextField nameLabel;
		public GTextField levelLabel;
		public GTextField descLabel;
		public GImage lockIcon;
		public GTextField lockLabel;
		public GGroup lockGroup;
		public GTextField maxLevel;
		public GTextField priceLabel;
		public GGroup goldeGroup;
		public GTextField unlockLabel;
		public GTextField removeAdPriceLabel;

		public const string URL = "ui://i5c3g3lsry1mtadj35";

		public static MenuNode CreateInstance()
		{
			return (MenuNode)UIPackage.CreateObject("EducationUI", "MenuNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg1 = (GLoader)GetChildAt(0);
			iconNode = (GLoader)GetChildAt(1);
			nameLabel = (GTextField)GetChildAt(2);
			levelLabel = (GTextField)GetChildAt(3);
			descLabel = (GTextField)GetChildAt(4);
			lockIcon = (GImage)GetChildAt(5);
			lockLabel = (GTextField)GetChildAt(6);
			// Groups are ordinary children in the display list, so lockGroup and goldeGroup take
			// indexes 7 and 11 like any other child.
			lockGroup = (GGroup)GetChildAt(7);
			maxLevel = (GTextField)GetChildAt(8);
			// Index 9 has no field, so priceLabel reads 10, and adding or removing a child at or
			// before that point shifts every later index up to removeAdPriceLabel at 13.
			priceLabel = (GTextField)GetChildAt(10);
			goldeGroup = (GGroup)GetChildAt(11);
			unlockLabel = (GTextField)GetChildAt(12);
			removeAdPriceLabel = (GTextField)GetChildAt(13);
		}
	}
}
