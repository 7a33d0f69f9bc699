/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace TransitionUI
{
	public class TransitionAdapterNode : GComponent
	{
		public Transition ani;

		public const string URL = "ui://bioigd0snyer0";

		public TransitionAdapterNode()
		{
		}

		public static TransitionAdapterNode CreateInstance()
		{
			return (TransitionAdapterNode)UIPackage.CreateObject("TransitionUI", "TransitionAdapterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Transition 0 comes from the list the base call populates; this class binds no
			// children.
			ani = GetTransitionAt(0);
		}
	}
}
