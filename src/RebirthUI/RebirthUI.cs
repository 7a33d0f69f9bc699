/*
 * Binds the RebirthUI dialog to typed classes through a chain that runs from the main node through
 * the adapter and the rebirth node to its button. Each ConstructFromXML caches children and the
 * first transition by index after the base builds them. BindAll registers all four classes and has
 * to run before any of them is created.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace RebirthUI
{
	public class RebirthAdapterNode : GComponent
	{
		public RebirthNode mainNode;
		public const string URL = "ui://i5fxf32qmlqod";

		public static RebirthAdapterNode CreateInstance()
		{
			return (RebirthAdapterNode)UIPackage.CreateObject("RebirthUI","RebirthAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The cast needs RebirthNode registered first; otherwise the child is a plain
			// GComponent.
			mainNode = (RebirthNode)GetChildAt(0);
		}
	}
}
namespace RebirthUI
{
	public class RebirthButton : GButton
	{
		public GImage bg;
		public const string URL = "ui://i5fxf32qmlqoj";

		public static RebirthButton CreateInstance()
		{
			return (RebirthButton)UIPackage.CreateObject("RebirthUI","RebirthButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
		}
	}
}
namespace RebirthUI
{
	public class RebirthMainNode : GComponent
	{
		public RebirthAdapterNode adapterNode;
		public const string URL = "ui://i5fxf32qmlqol";

		public static RebirthMainNode CreateInstance()
		{
			return (RebirthMainNode)UIPackage.CreateObject("RebirthUI","RebirthMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			adapterNode = (RebirthAdapterNode)GetChildAt(0);
		}
	}
}
namespace RebirthUI
{
	public class RebirthNode : GComponent
	{
		public GImage titleNode;
		public GImage bg;
		public GTextField titleLabel;
		public GTextField deseLabel;
		public RebirthButton tripleBtn;
		public Transition showAni;
		public const string URL = "ui://i5fxf32qmlqoe";

		public static RebirthNode CreateInstance()
		{
			return (RebirthNode)UIPackage.CreateObject("RebirthUI","RebirthNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 1 is left unbound, so the background is child 2 and the two labels are
			// children 3 and 4.
			titleNode = (GImage)GetChildAt(0);
			bg = (GImage)GetChildAt(2);
			titleLabel = (GTextField)GetChildAt(3);
			deseLabel = (GTextField)GetChildAt(4);
			// The field named tripleBtn holds a RebirthButton at child 5, and the cast needs that
			// class registered.
			tripleBtn = (RebirthButton)GetChildAt(5);
			showAni = GetTransitionAt(0);
		}
	}
}
namespace RebirthUI
{
	public class RebirthUIBinder
	{
		public static void BindAll()
		{
			// Registration order is free, but all four calls must finish before the first object
			// from this package is created.
			UIObjectFactory.SetPackageItemExtension(RebirthAdapterNode.URL, typeof(RebirthAdapterNode));
			UIObjectFactory.SetPackageItemExtension(RebirthNode.URL, typeof(RebirthNode));
			UIObjectFactory.SetPackageItemExtension(RebirthButton.URL, typeof(RebirthButton));
			UIObjectFactory.SetPackageItemExtension(RebirthMainNode.URL, typeof(RebirthMainNode));
		}
	}
}
