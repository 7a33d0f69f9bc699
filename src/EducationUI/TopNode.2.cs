/*
 * Binds TopNode's named children, its level-up controller and its transition to fields once
 * FairyGUI has built the component from package XML. Children are fetched by fixed position, so
 * the order of children in the package must match these indices.
 */
using FairyGUI;
 
namespace EducationUI
{
    public partial class TopNode : GComponent
    {
        public Controller @levelUpStatus;
        public GComponent @bgNode;
        public AdPropNode @outputPropNode;
        public AdPropNode1 @speedupPropNode;
        public AdGoldBtn @addGoldBtn;
        public GTextField @goldCountLabel;
        public GTextField @levelLabel;
        public LevelExpBarNode @expBarNode;
        public LevelUpBtn @levelUpBtn;
        public GButton @settingBtn;
        public GGraph @tempXY1;
        public GGraph @tempXY2;
        public GGraph @tempXY3;
        public Transition @levelUpAni;
        public const string URL = "ui://i5c3g3lslv78tadiy4";

        public static TopNode CreateInstance()
        {
            // The cast succeeds only if the "EducationUI" package creates this item as a TopNode
            // instance.
            return (TopNode)UIPackage.CreateObject("EducationUI", "TopNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            @levelUpStatus = GetControllerAt(0);
            // Positions 4, 6 and 8 are left unbound. Moving children in the package shifts these
            // indices, and a child of the wrong type makes its cast throw InvalidCastException.
            @bgNode = (GComponent)GetChildAt(0);
            @outputPropNode = (AdPropNode)GetChildAt(1);
            @speedupPropNode = (AdPropNode1)GetChildAt(2);
            @addGoldBtn = (AdGoldBtn)GetChildAt(3);
            @goldCountLabel = (GTextField)GetChildAt(5);
            @levelLabel = (GTextField)GetChildAt(7);
            @expBarNode = (LevelExpBarNode)GetChildAt(9);
            @levelUpBtn = (LevelUpBtn)GetChildAt(10);
            @settingBtn = (GButton)GetChildAt(11);
            @tempXY1 = (GGraph)GetChildAt(12);
            @tempXY2 = (GGraph)GetChildAt(13);
            @tempXY3 = (GGraph)GetChildAt(14);
            @levelUpAni = GetTransitionAt(0);
        }
    }
}
