/*
 * Drives pooled fly-to animations in four layers: icon ObjectNodes in resourceAnimationNode,
 * ObjectLocusNode trajectories in locusAnimationNode, IncomeCountNode number pops in
 * oreAnimationNode and EffectPoolNode effects in oreEffectNode. Each Create method takes an object
 * from one shared GObjectPool, parents it to its layer, configures it and records it in a tracking
 * list. LocusUpdate runs every frame through Timers and polls isDone on every tracked node. For a
 * finished trajectory it detaches and pools both the trajectory and its icon, then clears it with
 * Stop. The lists and the pool are built in Awake and emptied in OnDestroy, which Dispose calls
 * before the base disposal.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using Spine;
using Spine.Unity;

namespace CommonUI
{
    public class LocusAnimationNode : GComponent, IObjectPool
    {
        /// <summary>
        /// A trajectory stays tracked until Stop clears its obj, after which LocusUpdate drops it
        /// from this list.
        /// </summary>
        List<ObjectLocusNode> _objectLocusNodes;
        List<IncomeCountNode> _incomeCountNodes;
        List<EffectPoolNode> _effectPoolNodes;
        //轨迹动画id
        public int LocusIndex = 0;
        /// <summary>
        /// One pool, keyed by resource URL, serves all four node kinds, and its idle objects are
        /// parked under this component's container transform.
        /// </summary>
        GObjectPool _pool;

        public Controller status;
        public GComponent locusAnimationNode;
        public GComponent resourceAnimationNode;
        public GComponent oreAnimationNode;
        public GComponent oreEffectNode;
        public const string URL = "ui://qplaitbvnge3tah9";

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
            _pool = new GObjectPool(base.container.cachedTransform);
            _objectLocusNodes = new List<ObjectLocusNode>();
            _incomeCountNodes = new List<IncomeCountNode>();
            _effectPoolNodes = new List<EffectPoolNode>();
            // This registration must stay paired with the removal in OnDestroy, otherwise the
            // timer keeps calling LocusUpdate after this component is disposed.
            Timers.inst.AddUpdate(LocusUpdate);
        }
        private void OnDestroy()
        {
            Timers.inst.Remove(LocusUpdate);
            _objectLocusNodes.Clear();
            _incomeCountNodes.Clear();
            _effectPoolNodes.Clear();
            _pool.Clear();
        }
        /// <summary>
        /// 创建图片层级视图
        /// </summary>
        public ObjectNode CreateObjectNode(Vector2 startPos,ObjectConfig objectData, bool pivotAsAnchor, float scale = 1.0f)
        {
            ObjectNode objectNode = GetFromPool(ObjectNode.URL) as ObjectNode;
            objectNode.objectData = objectData;
            objectNode.iconNode.url = objectData.FullUrl;
            objectNode.iconNode.visible = true;
            this.resourceAnimationNode.AddChild(objectNode);
            // With pivotAsAnchor the pivot is the centre and acts as the anchor, so startPos
            // places the icon's centre; otherwise startPos places its top-left corner.
            if (pivotAsAnchor)
            {
                objectNode.SetPivot(0.5f, 0.5f, true);
            }
            else
            {
                objectNode.SetPivot(0.0f, 0.0f, false);
            }
            objectNode.xy = startPos;
            // The same factor is applied to both axes, and it is set on every call, so a reused
            // node does not keep the scale from its previous use.
            objectNode.scale = Vector2.one * scale;
            return objectNode;
        }
        /// <summary>
        /// 创建轨迹视图
        /// </summary>
        /// <param name="random">是否随机动画（0 - 9）</param>
        public ObjectLocusNode CreateObjectLocusNode(ObjectNode objectNode, Vector2 startPos, Vector2 endPos,bool random, string locusName = null)
        {
            ObjectLocusNode objectLocusNode = GetFromPool(ObjectLocusNode.URL) as ObjectLocusNode;
            locusAnimationNode.AddChild(objectLocusNode);
            // obj is assigned before Reload so the trajectory's OnUpdate has an icon to move from
            // its first frame.
            objectLocusNode.obj = objectNode;
            string animationName;
            if (random)
            {
                animationName = string.Format("locus{0}", IntConvert.toCCRandomIndex(9) + 1);
            }
            else
            {
                // Sequential mode increments first and then wraps with % 10: from LocusIndex 0 the
                // first call plays locus1, the ninth plays locus9 and the tenth plays locus0, and
                // then the cycle repeats.
                LocusIndex++;
                animationName = string.Format("locus{0}", LocusIndex % 10);
            }
            objectLocusNode.Reload(startPos, endPos, animationName, locusName);
            _objectLocusNodes.Add(objectLocusNode);
            return objectLocusNode;
        }
        /// <summary>
        /// 创建数字跳字视图
        /// </summary>
        public IncomeCountNode CreateIncomeCountNode(ObjectKeyCount product,int index,  Vector2 startPos, bool isAdd = true, float scale = 1.0f,int mantoId = 0)
        {
            IncomeCountNode incomeCountNode = GetFromPool("ui://qplaitbvnge3tah7") as IncomeCountNode;
            oreAnimationNode.AddChild(incomeCountNode);
            // Gives the count node a reference back to this component as its objectPool.
            incomeCountNode.objectPool = this;
            incomeCountNode.position = startPos;
            incomeCountNode.isAdd = isAdd;
            incomeCountNode.Reload(product, index, scale, mantoId);
            _incomeCountNodes.Add(incomeCountNode);
            return incomeCountNode;
        }
        /// <summary>
        /// 资源栏动画
        /// </summary>
        public EffectPoolNode CreateEffectPoolNode(Vector2 startPos, Vector2 size,float scale = 1.0f, bool changePivot = true)
        {
            EffectPoolNode effectPoolNode = GetFromPool("ui://qplaitbvnge3tah8") as EffectPoolNode;
            oreEffectNode.AddChild(effectPoolNode);
            effectPoolNode.objectPool = this;
            // Places the effect half the given height below startPos: startPos (100, 200) with
            // size.y 80 gives (100, 240).
            effectPoolNode.xy = startPos + new Vector2(0,size.y / 2.0f);
            effectPoolNode.fileName = "eft_ui_206";
            // Only the centred pivot uses the scale argument; without changePivot the effect is
            // pinned at its top-left corner at scale 1, whatever scale was passed.
            if (changePivot)
            {
                effectPoolNode.SetPivot(0.5f, 0.5f);
                effectPoolNode.SetScale(scale, scale);
            }
            else
            {
                effectPoolNode.SetPivot(0, 0);
                effectPoolNode.SetScale(1.0f, 1.0f);
            }
            effectPoolNode.Reload("ui1");
            _effectPoolNodes.Add(effectPoolNode);
            return effectPoolNode;
        }
        //轨迹动画监听
        private void LocusUpdate(object param = null)
        {
            // The lists are only read inside these loops and are pruned afterwards with RemoveAll,
            // because changing a List during foreach throws.
            foreach(ObjectLocusNode locusNode in _objectLocusNodes)
            {
                if (locusNode.isDone)
                {
                    ObjectNode objectNode = locusNode.obj;
                    // Only an object of type "resource" with key "resourceGold" triggers
                    // PumpGoldResourceBar when it lands.
                    if(objectNode.objectData.Type == "resource" && objectNode.objectData.Key == "resourceGold")
                    {
                        PumpGoldResourceBar();
                    }
                    resourceAnimationNode.RemoveChild(objectNode);
                    ReturnToPool(objectNode);

                    locusAnimationNode.RemoveChild(locusNode);
                    ReturnToPool(locusNode);
                    // Stop runs after both nodes are back in the pool and sets obj to null, which
                    // is the mark the RemoveAll below uses to drop finished trajectories.
                    locusNode.Stop();
                }
            }
            _objectLocusNodes.RemoveAll(x => x.obj == null);

            foreach(IncomeCountNode incomeCountNode in _incomeCountNodes)
            {
                if (incomeCountNode.isDone)
                {
                    // Count and effect nodes are only stopped and untracked here; this method
                    // neither removes them from their layer nor returns them to the pool.
                    incomeCountNode.Stop();
                }
            }
            _incomeCountNodes.RemoveAll(x => x.isDone); 
            foreach (EffectPoolNode effectPoolNode in _effectPoolNodes)
            {
                if (effectPoolNode.isDone)
                {
                    effectPoolNode.Stop();
                }
            }
            _effectPoolNodes.RemoveAll(x => x.isDone);
        }

        public void PumpGoldResourceBar()
        {
        }
        /// <summary>
        /// 从对象池中获取(如果存在回收对象返回回收对象，如果不存在返回新创建对象)
        /// </summary>
        public GObject GetFromPool(string url)
        {
            // The visible flag is forced back on so that a node hidden before it was returned is
            // shown again when it is reused.
            GObject ret = _pool.GetObject(url);
            if (ret != null)
                ret.visible = true;
            return ret;
        }
        /// <summary>
        /// 回收对象到对象池
        /// </summary>
        public void ReturnToPool(GObject obj)
        {
            _pool.ReturnObject(obj);
        }

        public static LocusAnimationNode CreateInstance()
        {
            return (LocusAnimationNode)UIPackage.CreateObject("CommonUI", "LocusAnimationNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by index, so the package must order its layers as trajectory,
            // icon, count and effect at children 0 to 3; that order is also the drawing order,
            // with later children drawn on top.
            status = GetControllerAt(0);
            locusAnimationNode = (GComponent)GetChildAt(0);
            resourceAnimationNode = (GComponent)GetChildAt(1);
            oreAnimationNode = (GComponent)GetChildAt(2);
            oreEffectNode = (GComponent)GetChildAt(3);
        }
    }
}
