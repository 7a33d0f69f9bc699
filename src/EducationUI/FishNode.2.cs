/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public partial class FishNode : GComponent
    {
        /// <summary>
        /// First controller of the component; its selected index decides which sheepNode child the
        /// sheepNpde property returns.
        /// </summary>
        public Controller status;
        public SheepNode1 sheepNode1;
        public SheepNode2 sheepNode2;
        public SheepNode3 sheepNode3;
        public SheepNode4 sheepNode4;
        public SheepNode5 sheepNode5;

        public static FishNode CreateInstance()
        {
            return (FishNode)UIPackage.CreateObject("EducationUI", "FishNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Binding goes by index, so the controller and the five children must keep this order
            // in the package layout, or a cast throws InvalidCastException.
            status = GetControllerAt(0);
            sheepNode1 = (SheepNode1)GetChildAt(0);
            sheepNode2 = (SheepNode2)GetChildAt(1);
            sheepNode3 = (SheepNode3)GetChildAt(2);
            sheepNode4 = (SheepNode4)GetChildAt(3);
            sheepNode5 = (SheepNode5)GetChildAt(4);
        }
    }
}
