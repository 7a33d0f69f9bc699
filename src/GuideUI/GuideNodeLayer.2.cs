/*
 * Binds the guide overlay's five parts to fields by position 0–4 after FairyGUI builds the
 * component from XML. The children must stay in this order in the package, or the casts fail.
 */
using FairyGUI;

namespace GuideUI
{
    public partial class GuideNodeLayer : GComponent
    {
        public GuideBgMaskNode bgGuideNode;
        public GuideMaskNode touchGuideNode;
        public GuideGesturesNode guideGesture;
        public GesturesEffectNode gestureEffectNode;
        public NpcDialogNode npcDialogNode;
        public const string URL = "ui://8zd6mgzzqu4x5";

        public static GuideNodeLayer CreateInstance()
        {
            return (GuideNodeLayer)UIPackage.CreateObject("GuideUI", "GuideNodeLayer");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bgGuideNode = (GuideBgMaskNode)GetChildAt(0);
            touchGuideNode = (GuideMaskNode)GetChildAt(1);
            guideGesture = (GuideGesturesNode)GetChildAt(2);
            gestureEffectNode = (GesturesEffectNode)GetChildAt(3);
            npcDialogNode = (NpcDialogNode)GetChildAt(4);
        }
    }
}
