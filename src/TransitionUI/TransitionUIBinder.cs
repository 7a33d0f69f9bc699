/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;

namespace TransitionUI
{
	public class TransitionUIBinder
	{
		public TransitionUIBinder()
		{
		}

		/// <summary>
		/// Run before creating TransitionUI objects, or the typed casts throw.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(TransitionAdapterNode.URL, typeof(TransitionAdapterNode));
			UIObjectFactory.SetPackageItemExtension(TransitionNode.URL, typeof(TransitionNode));
		}
	}
}
