/*
 * A pooled icon holder that pairs a GLoader with the ObjectConfig it shows. LocusAnimationNode
 * sets objectData and the icon URL each time it takes one from the pool, and ObjectLocusNode moves
 * it along a trajectory.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using Spine;
using Spine.Unity;

namespace CommonUI
{
    public class ObjectNode : GComponent
    {
        public GLoader iconNode;
        public const string URL = "ui://qplaitbvnge3tahb";

        public ObjectConfig objectData
        {
            get;set;
        }
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        //Call automatically by FGUI
        private void Awake()
        {
        }
        private void OnDestroy()
        {
        }

        public static ObjectNode CreateInstance()
        {
            return (ObjectNode)UIPackage.CreateObject("CommonUI", "ObjectNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 of the package component must be a GLoader, because the cast fails
            // otherwise.
            iconNode = (GLoader)GetChildAt(0);
        }
    }
}
