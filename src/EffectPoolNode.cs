using CommonUI;
using FairyGUI;
using FairyGUI.Utils;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// A pooled one-off Spine effect of LocusAnimationNode (e.g. the resource bar flash "eft_ui_206"):
/// Reload plays one animation of the skeleton fileName, isDone turns true when it has played, and
/// Stop hands the node back to its pool.
/// </summary>
public class EffectPoolNode : GComponent
{
    public IObjectPool objectPool;
    public string fileName;
    public bool isDone { get; private set; }

    SkeletonAnimation _sa;
    float _delay;
    float _currentDelay;

    public GGraph graph;
    public const string URL = "ui://qplaitbvnge3tah8";

    public override void Dispose()
    {
        removeSkeleton();
        base.Dispose();
    }

    /// <summary>
    /// The skeleton is made again on each reload, because a pooled node may come back with
    /// another fileName.
    /// </summary>
    public void Reload(string animationName)
    {
        removeSkeleton();
        _sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(fileName, 1.0f, graph);
        _delay = _sa.setAnimation(animationName, false);
        _currentDelay = 0;
        isDone = false;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (isDone)
        {
            return;
        }
        _currentDelay += Time.deltaTime;
        if (_currentDelay >= _delay)
        {
            isDone = true;
        }
    }

    /// <summary>
    /// isDone stays true, which is how LocusAnimationNode drops the node from its list.
    /// </summary>
    public void Stop()
    {
        removeSkeleton();
        RemoveFromParent();
        objectPool.ReturnToPool(this);
    }

    void removeSkeleton()
    {
        if (_sa == null)
        {
            return;
        }
        graph.SetNativeObject(null);
        Object.Destroy(_sa.gameObject);
        _sa = null;
    }

    public override void ConstructFromXML(XML xml)
    {
        base.ConstructFromXML(xml);

        // Child 0 must be the graph that shows the skeleton.
        graph = (GGraph)GetChildAt(0);
    }
}
