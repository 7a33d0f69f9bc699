/*
 * Registers one network loading class for its package URL.
 */
using FairyGUI;

namespace NetworkLoadingUI
{
	public class NetworkLoadingUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://q0j8thlf9s0s1", typeof(NetworkLoadingNode));
		}
	}
}
