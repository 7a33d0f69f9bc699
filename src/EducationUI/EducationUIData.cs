/*
 * Defines a menu entry's cell type and buoy data, plus fixed integer slots numbering three node
 * kinds, with Max as the count.
 */
using FairyGUI;
using UnityEngine;

namespace EducationUI
{
    public class MenuUIData
    {
        public MenuCellNodeType type;

        public BuoyData buoyData;
    }

    internal class GObjectStack
    {
        public static int FishNode = 0;
        public static int FoodCircleNode = 1;
        public static int GoldDropNode = 2;
        public static int Max = 3;
    }
}
