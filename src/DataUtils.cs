using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers shared by the game scene: creating rules by type name, and pools of the vertex buffers
/// that SkeletonPartFixture borrows (four corners of a region attachment).
/// </summary>
public class DataUtils
{
    /// <summary>
    /// Corners of a region attachment.
    /// </summary>
    const int SkeletonVertexCount = 4;

    Stack<float[]> _skeletonVerts;
    Stack<Vector2[]> _skeletonVertors;

    public DataUtils()
    {
        _skeletonVerts = new Stack<float[]>();
        _skeletonVertors = new Stack<Vector2[]>();
    }

    /// <summary>
    /// The game's type of that name, e.g. "RuleManager" gives typeof(RuleManager).
    /// </summary>
    public static Type getType(string typeName)
    {
        return Type.GetType(typeName);
    }

    /// <summary>
    /// A new instance of type as a T, made with no argument (the one caller passes a null
    /// parameter).
    /// </summary>
    public T getSkillActivator<T>(Type type, object parameter)
    {
        return (T)Activator.CreateInstance(type);
    }

    /// <summary>
    /// x, y of each corner: 8 floats.
    /// </summary>
    public float[] popSkeletonVerts()
    {
        if (_skeletonVerts.Count > 0)
        {
            return _skeletonVerts.Pop();
        }
        return new float[SkeletonVertexCount * 2];
    }

    /// <summary>
    /// With clean set, the buffer is zeroed before it goes back, so the next user starts empty.
    /// </summary>
    public void pushSkeletonVerts(float[] verts, bool clean)
    {
        if (clean)
        {
            Array.Clear(verts, 0, verts.Length);
        }
        _skeletonVerts.Push(verts);
    }

    public Vector2[] popSkeletonVertors()
    {
        if (_skeletonVertors.Count > 0)
        {
            return _skeletonVertors.Pop();
        }
        return new Vector2[SkeletonVertexCount];
    }

    public void pushSkeletonVertors(Vector2[] vectors, bool clean)
    {
        if (clean)
        {
            Array.Clear(vectors, 0, vectors.Length);
        }
        _skeletonVertors.Push(vectors);
    }
}
