/*
 * Sets collisions among the unit layers. ignoreLayer first turns off every pair from ControlBody
 * up to Max, then turns back on the pairs listed in each layer's array.
 */
using UnityEngine;

public static class UnitIgnoreLayer {
    public static int[] ControlBody = new int[]{};
    /// <summary>
    /// Each array lists layers turned back on for collision; ControlBody's is empty, so it collides
    /// with none of these layers.
    /// </summary>
    public static int[] Space = new int[]{UnitLayer.Buoy, UnitLayer.Fish};
    public static int[] Buoy = new int[]{UnitLayer.Space, UnitLayer.Fish};
    public static int[] Fish = new int[]{UnitLayer.Space, UnitLayer.Buoy};

    public static void ignoreLayer() {
        // Covers layers 8 to 11, with Max excluded.
        for (var i = UnitLayer.ControlBody; i < UnitLayer.Max; i++) {
            for (var j = UnitLayer.ControlBody; j < UnitLayer.Max; j++) {
                Physics2D.IgnoreLayerCollision(i, j);
            }
        }
        ignoreLayer(UnitLayer.ControlBody, ControlBody);
        ignoreLayer(UnitLayer.Buoy, Buoy);
        ignoreLayer(UnitLayer.Fish, Fish);
        ignoreLayer(UnitLayer.Space, Space);
    }

    private static void ignoreLayer(int layer, int[] ignoreLayers) {
        foreach (var ignoreLayer in ignoreLayers) {
            Physics2D.IgnoreLayerCollision(layer, ignoreLayer, false);
        }
    }
}
