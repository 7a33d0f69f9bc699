/*
 * Captures a FairyGUI object into a Texture2D in a coroutine. It puts the display object into
 * painting mode so it renders into a RenderTexture, waits one frame for the texture to be drawn,
 * copies the pixels, hands the result to the callback and then destroys itself.
 */
using System;
using System.Collections;
using FairyGUI;
using UnityEngine;

public class ShareScreenshotsBehaviour : MonoBehaviour {
    private GObject _Object;
    private Action<Texture2D> _callback;

    public void screenshots(GObject dObject, Action<Texture2D> callback) {
        _Object = dObject;
        _callback = callback;

        StartCoroutine("startScreenshots");
    }

    private IEnumerator startScreenshots() {
        // If the object is null, has no display object or is disposed, no capture happens and the
        // callback is never called, but the component still removes itself.
        if (_Object != null && _Object.displayObject != null && _Object.isDisposed == false) {
            DisplayObject dObject = _Object.displayObject;
            dObject.EnterPaintingMode(1025, null);
            yield return null;

            RenderTexture tex = (RenderTexture) dObject.paintingGraphics.texture.nativeTexture;
            int width = tex.width;
            int height = tex.height;
            Texture2D ret = new Texture2D(width, height, TextureFormat.ARGB32, false);

            // ReadPixels reads from the active render texture, so the target is swapped in and the
            // previous one restored afterwards.
            RenderTexture previous = RenderTexture.active;
            RenderTexture.active = tex;
            ret.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            ret.Apply();

            ret.ReadPixels(new Rect(0, 0, dObject.width, dObject.height), 0, 0);
            RenderTexture.active = previous;

            // The callback receives the texture; without a callback it is destroyed here.
            if (_callback != null) {
                _callback(ret);
            }
            else {
                Destroy(ret);
                ret = null;
            }

            dObject.LeavePaintingMode(1025);
        }

        StopCoroutine("startScreenshots");
        Destroy(this);
    }

    void OnDestroy() {
        Debug.Log("ShareScreenshotsBehaviour 释放了");
    }
}
