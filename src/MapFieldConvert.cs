using Google.Protobuf.Collections;

/// <summary>
/// Safe reads from protobuf map fields.
/// </summary>
public static class MapFieldConvert
{
    /// <summary>
    /// The entry for key, or default when the map is null or has no such key.
    /// </summary>
    public static TValue objectValue<TKey, TValue>(MapField<TKey, TValue> map, TKey key)
    {
        TValue value;
        if (map == null || key == null || !map.TryGetValue(key, out value))
        {
            return default(TValue);
        }
        return value;
    }
}
