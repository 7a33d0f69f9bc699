/*
 * Each call adds a new ShareScreenshotsBehaviour to the Global object's GameObject and starts a
 * capture; if that GameObject is null, the call is dropped.
 */
using System;
using FairyGUI;
using UnityEngine;

public class ShareScreenshotsTextHelper {
    public static void Screenshots(GObject dObject, Action<Texture2D> callback) {
        ShareScreenshotsBehaviour item = GetOrCreateItem();
        if (item == null) {
            return;
        }
        item.screenshots(dObject, callback);
    }

    private static ShareScreenshotsBehaviour GetOrCreateItem() {
        GameObject go = Global.Instance.gameObject;
        if (go == null) {
            return null;
        }

        ShareScreenshotsBehaviour comp = go.AddComponent<ShareScreenshotsBehaviour>();
        return comp;
    }
}
