using FairyGUI;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Makes Spine skeleton animations for the UI: each is a GameObject (MeshRenderer and
/// SkeletonAnimation) named after its skeleton file, shown inside a GGraph through a GoWrapper.
/// </summary>
public static class SkeletonAnimation_Init
{
    /// <summary>
    /// Shows the skeleton fileName, scaled by scale, in graph and returns its animation; nothing
    /// plays until setAnimation.
    /// </summary>
    public static SkeletonAnimation getSkeletonAnimationGGraph(string fileName, float scale, GGraph graph)
    {
        var gameObject = new GameObject(fileName, typeof(MeshRenderer), typeof(SkeletonAnimation));
        gameObject.transform.localScale = new Vector3(scale, scale, 1);
        graph.SetNativeObject(new GoWrapper(gameObject));
        return gameObject.GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// Same as above, in a new GGraph when graph is null; the graph takes touchable, so an effect
    /// laid over the UI can let touches through.
    /// </summary>
    public static SkeletonAnimationGGraph getSkeletonAnimationGGraph(string fileName, float scale, GGraph graph, bool touchable)
    {
        if (graph == null)
        {
            graph = new GGraph();
        }
        graph.touchable = touchable;
        SkeletonAnimation skeletonAnimation = getSkeletonAnimationGGraph(fileName, scale, graph);
        return new SkeletonAnimationGGraph(skeletonAnimation, graph);
    }
}
