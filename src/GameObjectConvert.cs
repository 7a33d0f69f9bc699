using Spine.Unity;
using UnityEngine;

/// <summary>
/// Conversions from a GameObject's local space to world space.
/// </summary>
public static class GameObjectConvert
{
    /// <summary>
    /// A point of the skeleton's local space (e.g. a bone's world x/y) in world space.
    /// </summary>
    public static Vector3 convertToWorldSpace(SkeletonAnimation skeletonAnimation, Vector3 localPos)
    {
        return skeletonAnimation.transform.TransformPoint(localPos);
    }
}
