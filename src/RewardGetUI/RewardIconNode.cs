/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace RewardGetUI
{
	/// <summary>
	/// Reward cell bound to its URL; its four child references are assigned only in
	/// ConstructFromXML, so they stay null on an instance built with the bare constructor.
	/// </summary>
	public class RewardIconNode : GComponent
	{
		public GImage bg;
		public GLoader iconNode;
		public GTextField countLabel;
		public GTextField nameLabel;

		public const string URL = "ui://9ejfr4ekokj57";

		public RewardIconNode()
		{
		}

		public static RewardIconNode CreateInstance()
		{
			return (RewardIconNode)UIPackage.CreateObject("RewardGetUI", "RewardIconNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			// Base construction must run first, because it creates the children that GetChildAt
			// reads.
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			iconNode = (GLoader)GetChildAt(1);
			countLabel = (GTextField)GetChildAt(2);
			nameLabel = (GTextField)GetChildAt(3);
		}
	}
}
