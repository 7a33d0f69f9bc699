/*
 * Binds the RateUI dialog to typed classes. The main node holds an adapter with a full-screen
 * close button and the rate node, and the rate node holds a title, an orange button and five star
 * buttons. BindAll maps each URL to its class so that CreateObject and the nested casts return
 * these types.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace RateUI
{
	public class RateAdapterNode : GComponent
	{
		public Controller status;
		public GButton fullScreenCloseButton;
		public RateNode mainNode;
		public const string URL = "ui://tohc33x4lk683";

		public static RateAdapterNode CreateInstance()
		{
			return (RateAdapterNode)UIPackage.CreateObject("RateUI","RateAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The adapter's first controller, a close button at child 0 and the rate node at child
			// 1 are bound in that order.
			status = GetControllerAt(0);
			fullScreenCloseButton = (GButton)GetChildAt(0);
			// This cast needs RateNode registered before the adapter is built.
			mainNode = (RateNode)GetChildAt(1);
		}
	}
}
namespace RateUI
{
	public class RateMainNode : GComponent
	{
		public RateAdapterNode adapterNode;
		public const string URL = "ui://tohc33x4qqb0c";

		public static RateMainNode CreateInstance()
		{
			return (RateMainNode)UIPackage.CreateObject("RateUI","RateMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			adapterNode = (RateAdapterNode)GetChildAt(0);
		}
	}
}
namespace RateUI
{
	public class RateNode : GComponent
	{
		public Controller status;
		public GTextField titleLabel;
		public RateUIOrangeButton rateBtn;
		public GButton star1;
		public GButton star2;
		public GButton star3;
		public GButton star4;
		public GButton star5;
		public const string URL = "ui://tohc33x4lk685";

		public static RateNode CreateInstance()
		{
			return (RateNode)UIPackage.CreateObject("RateUI","RateNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			// Children 0 and 1 are not bound; binding starts at the title at child 2.
			titleLabel = (GTextField)GetChildAt(2);
			rateBtn = (RateUIOrangeButton)GetChildAt(3);
			// The five stars are children 4 to 8 in order, so star1 is child 4 and star5 is child
			// 8.
			star1 = (GButton)GetChildAt(4);
			star2 = (GButton)GetChildAt(5);
			star3 = (GButton)GetChildAt(6);
			star4 = (GButton)GetChildAt(7);
			star5 = (GButton)GetChildAt(8);
		}
	}
}
namespace RateUI
{
	public class RateUIBinder
	{
		public static void BindAll()
		{
			// RateUIOrangeButton must be registered before RateNode is built, because RateNode
			// casts child 3 to it.
			UIObjectFactory.SetPackageItemExtension(RateUIOrangeButton.URL, typeof(RateUIOrangeButton));
			UIObjectFactory.SetPackageItemExtension(RateAdapterNode.URL, typeof(RateAdapterNode));
			UIObjectFactory.SetPackageItemExtension(RateNode.URL, typeof(RateNode));
			UIObjectFactory.SetPackageItemExtension(RateMainNode.URL, typeof(RateMainNode));
		}
	}
}
namespace RateUI
{
	public class RateUIOrangeButton : GButton
	{
		public GImage bg;
		public const string URL = "ui://tohc33x4g3sya";

		public static RateUIOrangeButton CreateInstance()
		{
			return (RateUIOrangeButton)UIPackage.CreateObject("RateUI","RateUIOrangeButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
		}
	}
}
