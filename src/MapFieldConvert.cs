using Google.Protobuf.Collections;

/// <summary>
/// Reads from protobuf map fields.
/// </summary>
public static class MapFieldConvert
{
    /// <summary>
    /// The entry for key, or default when the map has no such key.
    /// </summary>
    public static TValue objectValue<TKey, TValue>(MapField<TKey, TValue> map, TKey key)
    {
        TValue value;
        map.TryGetValue(key, out value);
        return value;
    }
}
