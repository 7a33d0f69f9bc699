using System.Collections.Generic;
using Google.Protobuf.Collections;

/// <summary>
/// Safe reads from lists and the list copy of a protobuf repeated field.
/// </summary>
public static class ListConvert
{
    /// <summary>
    /// The item at index, or default when the list is null or the index is out of range.
    /// </summary>
    public static T objectValue<T>(List<T> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return default(T);
        }
        return list[index];
    }

    /// <summary>
    /// A new list holding the field's items, so changing the list leaves the config alone.
    /// </summary>
    public static List<T> toList<T>(this RepeatedField<T> field)
    {
        return field == null ? new List<T>() : new List<T>(field);
    }
}
