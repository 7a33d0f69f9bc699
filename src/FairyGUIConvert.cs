using FairyGUI;
using UnityEngine;

/// <summary>
/// Conversions between FairyGUI space and world space. This build has no stage camera, so world
/// space is stage space: one unit a pixel, y down, origin at GRoot's top left.
/// </summary>
public static class FairyGUIConvert
{
    /// <summary>
    /// A screen point of node's stage, such as a touch on node, in world space: the same point,
    /// since the stage is the world here.
    /// </summary>
    public static Vector2 convertScreenToWorldSpace(GComponent node, Vector2 screenPos)
    {
        return screenPos;
    }

    /// <summary>
    /// A world point in the space node.xy is given in (its parent's).
    /// </summary>
    public static Vector3 convertToNodeSpace(GObject node, Vector3 worldPos)
    {
        Vector2 global = new Vector2(worldPos.x, worldPos.y);
        Vector2 local = node.parent != null ? node.parent.GlobalToLocal(global) : global;
        return new Vector3(local.x, local.y, worldPos.z);
    }
}
