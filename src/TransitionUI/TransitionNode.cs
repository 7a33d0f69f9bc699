/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace TransitionUI
{
	public class TransitionNode : GComponent
	{
		public GImage bg;
		public TransitionAdapterNode adapterNode;

		public const string URL = "ui://bioigd0sqqb02";

		public TransitionNode()
		{
		}

		public static TransitionNode CreateInstance()
		{
			return (TransitionNode)UIPackage.CreateObject("TransitionUI", "TransitionNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			// Child 1 must be a TransitionAdapterNode registered by TransitionUIBinder.BindAll
			// before this is built.
			adapterNode = (TransitionAdapterNode)GetChildAt(1);
		}
	}
}
