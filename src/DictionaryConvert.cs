using System.Collections.Generic;

/// <summary>
/// Typed reads from the dictionaries that configs and user data are parsed into; callable as
/// DictionaryConvert.x(dict, ...) or as dict.x(...). A missing key, a null dictionary or a value
/// that does not convert gives the default.
/// </summary>
public static class DictionaryConvert
{
    private static object value(Dictionary<string, object> dictionary, string key)
    {
        object v;
        if (dictionary == null || key == null || !dictionary.TryGetValue(key, out v))
        {
            return null;
        }
        return v;
    }

    public static int intValue(this Dictionary<string, object> dictionary, string key, int defaultValue = 0)
    {
        object v = value(dictionary, key);
        return v == null ? defaultValue : ObjectConvert.toInt(v, defaultValue);
    }

    public static float floatValue(this Dictionary<string, object> dictionary, string key, float defaultValue = 0f)
    {
        object v = value(dictionary, key);
        return v == null ? defaultValue : (float)ObjectConvert.toDouble(v, defaultValue);
    }

    public static double doubleValue(this Dictionary<string, object> dictionary, string key, double defaultValue = 0)
    {
        object v = value(dictionary, key);
        return v == null ? defaultValue : ObjectConvert.toDouble(v, defaultValue);
    }

    public static string stringValue(this Dictionary<string, object> dictionary, string key, string defaultValue = null)
    {
        object v = value(dictionary, key);
        return v == null ? defaultValue : ObjectConvert.toString(v, defaultValue);
    }

    public static List<object> listValue(this Dictionary<string, object> dictionary, string key)
    {
        return value(dictionary, key) as List<object>;
    }

    public static bool boolValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, bool defaultValue = false)
    {
        TValue v;
        if (dictionary == null || key == null || !dictionary.TryGetValue(key, out v) || v == null)
        {
            return defaultValue;
        }
        return ObjectConvert.toBool(v, defaultValue);
    }

    /// <summary>
    /// The entry as a Dictionary&lt;string, object&gt;, or null.
    /// </summary>
    public static Dictionary<string, object> dictionaryValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
    {
        TValue v;
        if (dictionary == null || key == null || !dictionary.TryGetValue(key, out v))
        {
            return null;
        }
        return ObjectConvert.toDictionary(v);
    }

    public static TValue objectValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
    {
        TValue v;
        if (dictionary == null || key == null || !dictionary.TryGetValue(key, out v))
        {
            return defaultValue;
        }
        return v;
    }

    public static bool isEmpty<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
    {
        return dictionary == null || dictionary.Count == 0;
    }

    /// <summary>
    /// The values in the dictionary's order, as a new list.
    /// </summary>
    public static List<TValue> getValuesList<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
    {
        return new List<TValue>(dictionary.Values);
    }

    /// <summary>
    /// Copies every entry of other into dictionary, replacing entries with the same key.
    /// </summary>
    public static void addEntriesFromDictionary(this Dictionary<string, object> dictionary, Dictionary<string, object> other)
    {
        if (dictionary == null || other == null || ReferenceEquals(dictionary, other))
        {
            return;
        }
        foreach (KeyValuePair<string, object> pair in other)
        {
            dictionary[pair.Key] = pair.Value;
        }
    }
}
