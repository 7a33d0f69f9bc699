using FairyGUI;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// A skeleton animation together with the GGraph that shows it, as SkeletonAnimation_Init makes
/// them for one-off effects.
/// </summary>
public class SkeletonAnimationGGraph
{
    public GGraph graph { get; private set; }
    public SkeletonAnimation skeletonAnimation { get; private set; }
    public MeshRenderer meshRenderer { get; private set; }

    public SkeletonAnimationGGraph(SkeletonAnimation skeletonAnimation, GGraph graph)
    {
        this.skeletonAnimation = skeletonAnimation;
        this.graph = graph;
        meshRenderer = skeletonAnimation.GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// Plays animationName once, then takes the graph off its parent and destroys the skeleton;
    /// with dispose the graph is disposed too. Returns the seconds the animation lasts.
    /// </summary>
    public float runRemoveActionByAnimation(string animationName, bool dispose)
    {
        float duration = skeletonAnimation.setAnimation(animationName, false);
        Timers.inst.Add(duration, 1, (param) =>
        {
            graph.RemoveFromParent();
            graph.SetNativeObject(null);
            Object.Destroy(skeletonAnimation.gameObject);
            if (dispose)
            {
                graph.Dispose();
            }
        });
        return duration;
    }
}
