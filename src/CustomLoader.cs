/*
 * Replaces FairyGUI's external image loading. It tries a Unity Resources texture at the url first,
 * then the image cache, and reports failure only when both return null.
 */
using UnityEngine;
using FairyGUI;

public class CustomLoader : GLoader
{
	public CustomLoader()
	{
	}

	protected override void LoadExternal()
	{
      Texture2D icon = (Texture2D)Resources.Load( url, typeof( Texture2D ));
      if( icon != null )
        onExternalLoadSuccess( new NTexture( icon ));
      else
      {
        icon = SingletonData<CacheUtils>.Instance.AddImageTexture( url );
        if (icon != null)
          onExternalLoadSuccess(new NTexture(icon));
        else
          onExternalLoadFailed();
      }
	}

	/// <summary>
	/// Empty, so nothing is freed here when FairyGUI releases an external texture.
	/// </summary>
	protected override void FreeExternal(NTexture texture)
	{
	}
}
