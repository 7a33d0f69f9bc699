/*
 * Binds the OfflineRewardUI dialog, with the chain main node, adapter, reward node and double and
 * triple buttons, to typed classes. It follows the same index-based pattern as the level-up
 * dialog, but the reward node's child indices are shifted. BindAll has to run before the main node
 * is created so that every nested cast succeeds.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace OfflineRewardUI
{
	public class OfflineRewardAdapterNode : GComponent
	{
		public OfflineRewardNode mainNode;
		public const string URL = "ui://4ujne8btrj3j1";

		public static OfflineRewardAdapterNode CreateInstance()
		{
			return (OfflineRewardAdapterNode)UIPackage.CreateObject("OfflineRewardUI","OfflineRewardAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The cast needs OfflineRewardNode registered first; otherwise the child is a plain
			// GComponent.
			mainNode = (OfflineRewardNode)GetChildAt(0);
		}
	}
}
namespace OfflineRewardUI
{
	public class OfflineRewardDoubleUpButton : GButton
	{
		public Controller status;
		public GImage bg;
		public GTextField title1;
		public const string URL = "ui://4ujne8btrj3j2";

		public static OfflineRewardDoubleUpButton CreateInstance()
		{
			return (OfflineRewardDoubleUpButton)UIPackage.CreateObject("OfflineRewardUI","OfflineRewardDoubleUpButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			// Child 1 is not stored, so the second text field is child 2.
			title1 = (GTextField)GetChildAt(2);
		}
	}
}
namespace OfflineRewardUI
{
	public class OfflineRewardMainNode : GComponent
	{
		public OfflineRewardAdapterNode adapterNode;
		public const string URL = "ui://4ujne8btqqb0i";

		public static OfflineRewardMainNode CreateInstance()
		{
			return (OfflineRewardMainNode)UIPackage.CreateObject("OfflineRewardUI","OfflineRewardMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			adapterNode = (OfflineRewardAdapterNode)GetChildAt(0);
		}
	}
}
namespace OfflineRewardUI
{
	public class OfflineRewardNode : GComponent
	{
		public Controller adStatus;
		public GImage titleNode;
		public GImage bg;
		public GTextField titleLabel;
		public OfflineRewardDoubleUpButton doubleBtn;
		public OfflineRewardTripleUPButton tripleBtn;
		public Transition showAni;
		public const string URL = "ui://4ujne8btrj3j4";

		public static OfflineRewardNode CreateInstance()
		{
			return (OfflineRewardNode)UIPackage.CreateObject("OfflineRewardUI","OfflineRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			adStatus = GetControllerAt(0);
			// Children 0 and 2 are skipped, so every index here sits one or two higher than in the
			// level-up reward node.
			titleNode = (GImage)GetChildAt(1);
			bg = (GImage)GetChildAt(3);
			titleLabel = (GTextField)GetChildAt(4);
			// Each cast needs its button class registered before this node is built.
			doubleBtn = (OfflineRewardDoubleUpButton)GetChildAt(5);
			tripleBtn = (OfflineRewardTripleUPButton)GetChildAt(6);
			showAni = GetTransitionAt(0);
		}
	}
}
namespace OfflineRewardUI
{
	public class OfflineRewardTripleUPButton : GButton
	{
		public Controller countColorStatus;
		public GImage bg;
		public const string URL = "ui://4ujne8btrj3jtadivj";

		public static OfflineRewardTripleUPButton CreateInstance()
		{
			return (OfflineRewardTripleUPButton)UIPackage.CreateObject("OfflineRewardUI","OfflineRewardTripleUPButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			countColorStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
		}
	}
}
namespace OfflineRewardUI
{
	public class OfflineRewardUIBinder
	{
		public static void BindAll()
		{
			// Registers all five classes; this must happen before the first object from this
			// package is created.
			UIObjectFactory.SetPackageItemExtension(OfflineRewardMainNode.URL, typeof(OfflineRewardMainNode));
			UIObjectFactory.SetPackageItemExtension(OfflineRewardAdapterNode.URL, typeof(OfflineRewardAdapterNode));
			UIObjectFactory.SetPackageItemExtension(OfflineRewardDoubleUpButton.URL, typeof(OfflineRewardDoubleUpButton));
			UIObjectFactory.SetPackageItemExtension(OfflineRewardNode.URL, typeof(OfflineRewardNode));
			UIObjectFactory.SetPackageItemExtension(OfflineRewardTripleUPButton.URL, typeof(OfflineRewardTripleUPButton));
		}
	}
}
