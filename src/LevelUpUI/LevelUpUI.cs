/*
 * Binds the LevelUpUI reward dialog to typed classes. The dialog nests in this order: the main
 * node holds an adapter node, the adapter holds the reward node, and the reward node holds the
 * double and triple buttons. BindAll registers every class by URL. It must run before the main
 * node is created, because each level's ConstructFromXML casts its child to the next typed class.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace LevelUpUI
{
	public class LevelUpRewardAdapterNode : GComponent
	{
		public LevelUpRewardNode mainNode;
		public const string URL = "ui://ifm1aih7mlqo0";

		public static LevelUpRewardAdapterNode CreateInstance()
		{
			return (LevelUpRewardAdapterNode)UIPackage.CreateObject("LevelUpUI","LevelUpRewardAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The cast succeeds only if LevelUpRewardNode was registered; otherwise the child is
			// built as a plain GComponent.
			mainNode = (LevelUpRewardNode)GetChildAt(0);
		}
	}
}
namespace LevelUpUI
{
	public class LevelUpRewardDoubleUpButton : GButton
	{
		public Controller status;
		public GImage bg;
		public GTextField title1;
		public const string URL = "ui://ifm1aih7mlqo4";

		public static LevelUpRewardDoubleUpButton CreateInstance()
		{
			return (LevelUpRewardDoubleUpButton)UIPackage.CreateObject("LevelUpUI","LevelUpRewardDoubleUpButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			// Child 1 is skipped; the extra text field is child 2.
			title1 = (GTextField)GetChildAt(2);
		}
	}
}
namespace LevelUpUI
{
	public class LevelUpRewardMainNode : GComponent
	{
		public LevelUpRewardAdapterNode adapterNode;
		public const string URL = "ui://ifm1aih7mlqod";

		public static LevelUpRewardMainNode CreateInstance()
		{
			return (LevelUpRewardMainNode)UIPackage.CreateObject("LevelUpUI","LevelUpRewardMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			adapterNode = (LevelUpRewardAdapterNode)GetChildAt(0);
		}
	}
}
namespace LevelUpUI
{
	public class LevelUpRewardNode : GComponent
	{
		public Controller adStatus;
		public GImage titleNode;
		public GImage bg;
		public GTextField titleLabel;
		public LevelUpRewardDoubleUpButton doubleBtn;
		public LevelUpRewardTripleUPButton tripleBtn;
		public Transition showAni;
		public const string URL = "ui://ifm1aih7mlqo1";

		public static LevelUpRewardNode CreateInstance()
		{
			return (LevelUpRewardNode)UIPackage.CreateObject("LevelUpUI","LevelUpRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 1 is left unbound, so the background is child 2 and the title label is child
			// 3.
			adStatus = GetControllerAt(0);
			titleNode = (GImage)GetChildAt(0);
			bg = (GImage)GetChildAt(2);
			titleLabel = (GTextField)GetChildAt(3);
			// Both button casts need their button classes registered through BindAll before this
			// node is built.
			doubleBtn = (LevelUpRewardDoubleUpButton)GetChildAt(4);
			tripleBtn = (LevelUpRewardTripleUPButton)GetChildAt(5);
			showAni = GetTransitionAt(0);
		}
	}
}
namespace LevelUpUI
{
	public class LevelUpRewardTripleUPButton : GButton
	{
		public Controller countColorStatus;
		public GImage bg;
		public const string URL = "ui://ifm1aih7mlqo7";

		public static LevelUpRewardTripleUPButton CreateInstance()
		{
			return (LevelUpRewardTripleUPButton)UIPackage.CreateObject("LevelUpUI","LevelUpRewardTripleUPButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			countColorStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
		}
	}
}
namespace LevelUpUI
{
	public class LevelUpUIBinder
	{
		/// <summary>
		/// Registration order does not matter, but all five calls must finish before any of these
		/// components is created.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(LevelUpRewardAdapterNode.URL, typeof(LevelUpRewardAdapterNode));
			UIObjectFactory.SetPackageItemExtension(LevelUpRewardNode.URL, typeof(LevelUpRewardNode));
			UIObjectFactory.SetPackageItemExtension(LevelUpRewardDoubleUpButton.URL, typeof(LevelUpRewardDoubleUpButton));
			UIObjectFactory.SetPackageItemExtension(LevelUpRewardTripleUPButton.URL, typeof(LevelUpRewardTripleUPButton));
			UIObjectFactory.SetPackageItemExtension(LevelUpRewardMainNode.URL, typeof(LevelUpRewardMainNode));
		}
	}
}
