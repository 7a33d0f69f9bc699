using System.Collections.Generic;
using Google.Protobuf.Collections;

/// <summary>
/// Reads from lists and the list copy of a protobuf repeated field.
/// </summary>
public static class ListConvert
{
    public static T objectValue<T>(List<T> list, int index)
    {
        return list[index];
    }

    /// <summary>
    /// A new list holding the field's items, so changing the list leaves the config alone.
    /// </summary>
    public static List<T> toList<T>(this RepeatedField<T> field)
    {
        return new List<T>(field);
    }
}
