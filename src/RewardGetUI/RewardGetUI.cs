/*
 * Binds the RewardGetUI main node and its adapter. The adapter holds a full-screen close button at
 * child 0 and the reward node at child 1.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace RewardGetUI
{
	public class RewardGetAdapterNode : GComponent
	{
		public GButton fullScreenCloseButton;
		public RewardGetNode mainNode;
		public const string URL = "ui://9ejfr4ekokj5a";

		public static RewardGetAdapterNode CreateInstance()
		{
			return (RewardGetAdapterNode)UIPackage.CreateObject("RewardGetUI","RewardGetAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			fullScreenCloseButton = (GButton)GetChildAt(0);
			// The cast to RewardGetNode works only if that class has been registered for its URL
			// before this adapter is built.
			mainNode = (RewardGetNode)GetChildAt(1);
		}
	}
}
namespace RewardGetUI
{
	public class RewardGetMainNode : GComponent
	{
		public RewardGetAdapterNode adapterNode;
		public const string URL = "ui://9ejfr4ekokj59";

		public static RewardGetMainNode CreateInstance()
		{
			return (RewardGetMainNode)UIPackage.CreateObject("RewardGetUI","RewardGetMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			adapterNode = (RewardGetAdapterNode)GetChildAt(0);
		}
	}
}
