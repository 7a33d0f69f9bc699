/*
 * Registers CustomLoader as FairyGUI's loader extension for loaders the object factory creates.
 */
using UnityEngine.Purchasing;

public class CustomLoaderBinder
{
	public static void BindAll()
	{
		FairyGUI.UIObjectFactory.SetLoaderExtension(typeof(CustomLoader));
    }
}
