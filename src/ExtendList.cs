using System;
using System.Collections.Generic;

/// <summary>
/// A list whose ToArray is a property: a snapshot that callers can iterate while the list itself
/// changes.
/// </summary>
public class ExtendList<T>
{
    private readonly List<T> _list = new List<T>();

    public int Count
    {
        get { return _list.Count; }
    }

    public T this[int index]
    {
        get { return _list[index]; }
    }

    public T[] ToArray
    {
        get { return _list.ToArray(); }
    }

    public void Add(T item)
    {
        _list.Add(item);
    }

    public void Clear()
    {
        _list.Clear();
    }

    public void Sort(Comparison<T> comparison)
    {
        _list.Sort(comparison);
    }
}
