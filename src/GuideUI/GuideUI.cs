/*
 * Binds the GuideUI package's gesture, mask, touch and NPC text components to typed classes and
 * registers them with UIObjectFactory. BindAll maps each package URL to its class. After that,
 * UIPackage.CreateObject, which every CreateInstance calls, builds objects of those classes
 * instead of plain components. Each ConstructFromXML runs the base builder and then caches
 * children, the first controller or the first transition by index. BindAll therefore has to run
 * before any of these components is created, including components nested inside others.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace GuideUI
{
	public class GesturesEffectNode : GComponent
	{
		public Controller aniStatus;
		public GImage iconNode;
		public Transition ani;
		public const string URL = "ui://8zd6mgzzc30cs";

		public static GesturesEffectNode CreateInstance()
		{
			return (GesturesEffectNode)UIPackage.CreateObject("GuideUI","GesturesEffectNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			// The index-based lookups below are valid only after the base has built the display
			// list from the package data.
			base.ConstructFromXML(xml);

			aniStatus = GetControllerAt(0);
			iconNode = (GImage)GetChildAt(0);
			ani = GetTransitionAt(0);
		}
	}
}
namespace GuideUI
{
	public class GesturesMainNode : GComponent
	{
		public Controller aniStatus;
		public GesturesEffectNode effectNode;
		public GImage gestureIcon;
		public Transition ani;
		public const string URL = "ui://8zd6mgzzqu4x4";

		public static GesturesMainNode CreateInstance()
		{
			return (GesturesMainNode)UIPackage.CreateObject("GuideUI","GesturesMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			aniStatus = GetControllerAt(0);
			// This cast depends on GesturesEffectNode having been registered before this parent
			// was built; otherwise child 1 is a plain GComponent and the cast throws. Child 0 is
			// not stored.
			effectNode = (GesturesEffectNode)GetChildAt(1);
			gestureIcon = (GImage)GetChildAt(2);
			ani = GetTransitionAt(0);
		}
	}
}
namespace GuideUI
{
	public class GuideBgMaskNode : GComponent
	{
		public GGraph bg;
		public GGraph window;
		public const string URL = "ui://8zd6mgzzkp1zq";

		public static GuideBgMaskNode CreateInstance()
		{
			return (GuideBgMaskNode)UIPackage.CreateObject("GuideUI","GuideBgMaskNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GGraph)GetChildAt(0);
			window = (GGraph)GetChildAt(1);
		}
	}
}
namespace GuideUI
{
	public class GuideBlockMaskNode : GComponent
	{
		public GGraph bg;
		public const string URL = "ui://8zd6mgzzkp1zp";

		public static GuideBlockMaskNode CreateInstance()
		{
			return (GuideBlockMaskNode)UIPackage.CreateObject("GuideUI","GuideBlockMaskNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GGraph)GetChildAt(0);
		}
	}
}
namespace GuideUI
{
	public class GuideCircleMaskNode : GComponent
	{
		public GGraph bg;
		public GGraph window;
		public const string URL = "ui://8zd6mgzze8olo";

		public static GuideCircleMaskNode CreateInstance()
		{
			return (GuideCircleMaskNode)UIPackage.CreateObject("GuideUI","GuideCircleMaskNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GGraph)GetChildAt(0);
			window = (GGraph)GetChildAt(1);
		}
	}
}
namespace GuideUI
{
	public class GuideMaskNode : GComponent
	{
		public GGraph window;
		public const string URL = "ui://8zd6mgzzqu4x1";

		public static GuideMaskNode CreateInstance()
		{
			return (GuideMaskNode)UIPackage.CreateObject("GuideUI","GuideMaskNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Only child 4 is bound; children 0 to 3 exist in the package but get no field.
			window = (GGraph)GetChildAt(4);
		}
	}
}
namespace GuideUI
{
	public class GuideTouchNode : GButton
	{
		public GGraph window;
		public const string URL = "ui://8zd6mgzzqu4x6";

		public static GuideTouchNode CreateInstance()
		{
			return (GuideTouchNode)UIPackage.CreateObject("GuideUI","GuideTouchNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			// The GButton base sets up the button parts before the graph at child 4 is read.
			base.ConstructFromXML(xml);

			window = (GGraph)GetChildAt(4);
		}
	}
}
namespace GuideUI
{
	public class GuideUIBinder
	{
		/// <summary>
		/// Registers each URL-to-class pairing once per call, in any order; it must finish before
		/// the first CreateObject on this package so that nested typed children cast correctly.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(GesturesEffectNode.URL, typeof(GesturesEffectNode));
			UIObjectFactory.SetPackageItemExtension(GuideCircleMaskNode.URL, typeof(GuideCircleMaskNode));
			// Three entries use literal URLs because those classes expose no URL constant here.
			UIObjectFactory.SetPackageItemExtension("ui://8zd6mgzzjzdjw", typeof(NpcDialogNode));
			UIObjectFactory.SetPackageItemExtension(GuideBlockMaskNode.URL, typeof(GuideBlockMaskNode));
			UIObjectFactory.SetPackageItemExtension(GuideBgMaskNode.URL, typeof(GuideBgMaskNode));
			UIObjectFactory.SetPackageItemExtension("ui://8zd6mgzzqu4x0", typeof(GuideGesturesNode));
			UIObjectFactory.SetPackageItemExtension(GuideMaskNode.URL, typeof(GuideMaskNode));
			UIObjectFactory.SetPackageItemExtension(GesturesMainNode.URL, typeof(GesturesMainNode));
			UIObjectFactory.SetPackageItemExtension("ui://8zd6mgzzqu4x5", typeof(GuideNodeLayer));
			UIObjectFactory.SetPackageItemExtension(GuideTouchNode.URL, typeof(GuideTouchNode));
			UIObjectFactory.SetPackageItemExtension(NPCTextNode.URL, typeof(NPCTextNode));
		}
	}
}
namespace GuideUI
{
	public class NPCTextNode : GComponent
	{
		public GImage bg;
		public GRichTextField npcLabel;
		public GTextField tipsLabel;
		public const string URL = "ui://8zd6mgzzxe2qx";

		public static NPCTextNode CreateInstance()
		{
			return (NPCTextNode)UIPackage.CreateObject("GuideUI","NPCTextNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is skipped, so the background is child 1 and the two labels are children 2
			// and 3.
			bg = (GImage)GetChildAt(1);
			npcLabel = (GRichTextField)GetChildAt(2);
			tipsLabel = (GTextField)GetChildAt(3);
		}
	}
}
