/*
 * Moves one ObjectNode along a Spine animation. Each frame it reads the world position of the
 * skeleton bone "locus1", converts it into the icon's coordinate space and writes it to the icon's
 * xy. Reload rotates and scales this node so that the authored path runs from the start point to
 * the end point, and returns the animation length. OnUpdate sets isDone once that time has passed,
 * and LocusAnimationNode polls that flag.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using Spine;
using Spine.Unity;

namespace CommonUI
{
    public class ObjectLocusNode : GComponent
    {
        //轨迹长度
        const float distance = 1800.0f;
        public ObjectNode obj;
        private SkeletonAnimation _locusSa;
        private float _delay;
        //动画时间
        private float _currentDelay;
        public float delay
        {
            get
            {
                return _delay;
            }
        }
        private Bone _locusBone;
        public bool isDone = false;

        public GGraph graph;
        public const string URL = "ui://qplaitbvnge3taha";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        //Call automatically by FGUI
        private void Awake()
        {
            _locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("locus1", 1.0f, graph);
            _locusBone = _locusSa.Skeleton.FindBone("locus1");
        }
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        private void OnDestroy()
        {
            graph.SetNativeObject(null);
            graph = null;
        }
        /// <summary>
        /// 刷新轨迹动画显示
        /// </summary>
        /// <param name="animationName">locus0 - locus9</param>
        /// <returns>动画时间</returns>
        public float Reload(Vector2 startPos, Vector2 endPos, string animationName,string locusName = null)
        {
            if(locusName == null)
            {
                locusName = "locus1";
            }
            // The skeleton is rebuilt on every reload, and whatever skeleton locusName selects
            // must still contain a bone named "locus1" for the lookup below.
            _locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(locusName, 1.0f, graph);
            _locusBone = _locusSa.Skeleton.FindBone("locus1");
            _currentDelay = 0;
            isDone = false;
            var endLocalPos = endPos - startPos;
            var angle = Vector2.Angle(endLocalPos, Vector2.up);
            // Vector2.Angle is unsigned (0 to 180), so the sign of x picks the turn direction: an
            // offset of (100, 0) gives an angle of 90 and rotation 90, and (0, -100) gives 180 and
            // rotation 0.
            if (endLocalPos.x > 0)
            {
                this.rotation = 180 - angle;
            }
            else
            {
                this.rotation = -(180 - angle);
            }
            float distanceValue = Vector2.Distance(startPos, endPos);
            // A 900-unit journey gives a scale of 0.5 on both axes, and identical start and end
            // points give a scale of 0.
            SetScale(distanceValue / distance, distanceValue / distance);
            xy = startPos;
            _delay = _locusSa.setAnimation(animationName, false,0,0);
            // Adds two frame times, so isDone is set slightly after the animation's own length.
            _delay += UnityEngine.Time.deltaTime * 2;
            return _delay;
        }
        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (isDone)
            {
                return;
            }
            Vector3 locusBonePos = new Vector3(_locusBone.WorldX, _locusBone.WorldY);
            locusBonePos = GameObjectConvert.convertToWorldSpace(_locusSa, locusBonePos);
            locusBonePos = FairyGUIConvert.convertToNodeSpace(obj, locusBonePos);
            obj.xy = locusBonePos;
            _currentDelay += Time.deltaTime;
            // _delay holds the padded duration from the last Reload, so a node that has not been
            // reloaded finishes as soon as its accumulated time reaches that value.
            if(_currentDelay >= _delay)
            {
                isDone = true;
            }
        }
        /// <summary>
        /// 动画结束
        /// </summary>
        public void Stop()
        {
            // Clearing obj is the signal LocusAnimationNode uses to stop tracking this node;
            // resetting isDone and the timer prepares it for its next Reload.
            _currentDelay = 0;
            obj = null;
            isDone = false;
        }

        public static ObjectLocusNode CreateInstance()
        {
            return (ObjectLocusNode)UIPackage.CreateObject("CommonUI", "ObjectLocusNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            graph = (GGraph)GetChildAt(0);
        }
    }
}
