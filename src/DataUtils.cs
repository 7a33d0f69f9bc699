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
    /// The type of that name in any loaded assembly, or null. For example "RuleManager" gives
    /// typeof(RuleManager).
    /// </summary>
    public static Type getType(string typeName)
    {
        Type type = Type.GetType(typeName);
        if (type != null)
        {
            return type;
        }
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            type = assembly.GetType(typeName);
            if (type != null)
            {
                return type;
            }
        }
        return null;
    }

    /// <summary>
    /// A new instance of type as a T: made with no argument when parameter is null, else with
    /// parameter as the one constructor argument.
    /// </summary>
    public T getSkillActivator<T>(Type type, object parameter)
    {
        object obj = parameter == null ? Activator.CreateInstance(type) : Activator.CreateInstance(type, parameter);
        return (T)obj;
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
        if (verts == null)
        {
            return;
        }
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
        if (vectors == null)
        {
            return;
        }
        if (clean)
        {
            Array.Clear(vectors, 0, vectors.Length);
        }
        _skeletonVertors.Push(vectors);
    }
}
