/*
 * Binds the LoadingUI adapter node's background, labels, group and first transition by index and
 * registers it and a loading node class by URL.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace LoadingUI
{
	public class LoadingAdapterNode : GComponent
	{
		public GLoader bg;
		public GTextField versionLabel;
		public GTextField userIdLabel;
		public GGroup idGroup;
		public Transition ani;
		public const string URL = "ui://qzw832sig7oo0";

		public static LoadingAdapterNode CreateInstance()
		{
			return (LoadingAdapterNode)UIPackage.CreateObject("LoadingUI","LoadingAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLoader)GetChildAt(0);
			versionLabel = (GTextField)GetChildAt(1);
			userIdLabel = (GTextField)GetChildAt(2);
			// A GGroup is stored here like any other child because groups take up a child index in
			// FairyGUI.
			idGroup = (GGroup)GetChildAt(3);
			ani = GetTransitionAt(0);
		}
	}
}
namespace LoadingUI
{
	public class LoadingUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(LoadingAdapterNode.URL, typeof(LoadingAdapterNode));
			// A literal URL is used because the loading node class is not given a URL constant
			// here.
			UIObjectFactory.SetPackageItemExtension("ui://qzw832siqqb0x", typeof(LoadingNode));
		}
	}
}
