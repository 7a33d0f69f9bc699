/*
 * Turns JSON text into plain dictionaries, lists, strings, numbers and booleans, and writes such
 * values back as UTF-8 JSON. Parse reads a lenient JsonDocument and ToObject walks its elements
 * recursively. ToJson writes through Write, which picks a case by runtime type and recurses into
 * dictionaries and sequences. ParseDictionary serves callers that need an object at the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// Reads JSON into the shapes the handlers expect and writes them back: objects become
/// Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long and other numbers
/// double.
/// </summary>
public static class JsonUtils
{
    /// <summary>
    /// Trailing commas and comments in a config file are accepted instead of failing the parse.
    /// </summary>
    private static readonly JsonDocumentOptions _options = new JsonDocumentOptions
    {
        AllowTrailingCommas = true,
        CommentHandling = JsonCommentHandling.Skip
    };

    public static object Parse(string json)
    {
        // The document is disposed on return, so ToObject copies everything into plain values
        // first.
        using (JsonDocument document = JsonDocument.Parse(json, _options))
        {
            return ToObject(document.RootElement);
        }
    }

    /// <summary>
    /// Null when the text is not a JSON object.
    /// </summary>
    public static Dictionary<string, object> ParseDictionary(string json)
    {
        return Parse(json) as Dictionary<string, object>;
    }

    private static object ToObject(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                // When a name repeats, the indexer keeps the last value.
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    dictionary[property.Name] = ToObject(property.Value);
                }
                return dictionary;
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(ToObject(item));
                }
                return list;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long longValue;
                // The raw text decides the type: "12" gives a long, but "2.0" and "1e3" stay
                // double although they are whole. A whole number beyond long's range fails
                // TryGetInt64 and falls through to double.
                string raw = element.GetRawText();
                if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && element.TryGetInt64(out longValue))
                {
                    return longValue;
                }
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                // JSON null (and any other kind) becomes null.
                return null;
        }
    }

    /// <summary>
    /// Doubles that JSON cannot hold (NaN, infinities) are written as strings, which
    /// DictionaryConvert reads back as numbers.
    /// </summary>
    public static string ToJson(object value)
    {
        // The inner using must end before ToArray, because disposing the writer flushes its
        // buffered output into the stream.
        using (MemoryStream stream = new MemoryStream())
        {
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
            {
                Write(writer, value);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    private static void Write(Utf8JsonWriter writer, object value)
    {
        // Case order matters: string is IEnumerable and dictionaries are enumerable too, so both
        // must be matched before the IEnumerable case.
        switch (value)
        {
            case null:
                writer.WriteNullValue();
                break;
            case string s:
                writer.WriteStringValue(s);
                break;
            case bool b:
                writer.WriteBooleanValue(b);
                break;
            case int i:
                writer.WriteNumberValue(i);
                break;
            case long l:
                writer.WriteNumberValue(l);
                break;
            case float f:
                // E.g. float.NaN is written as the string "NaN".
                if (float.IsFinite(f))
                {
                    writer.WriteNumberValue(f);
                }
                else
                {
                    writer.WriteStringValue(f.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                break;
            case double d:
                if (double.IsFinite(d))
                {
                    writer.WriteNumberValue(d);
                }
                else
                {
                    writer.WriteStringValue(d.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                break;
            case Enum e:
                // Enums are written as their underlying number, so ObjectConvert.toInt reads them
                // back.
                writer.WriteNumberValue(Convert.ToInt64(e));
                break;
            case IDictionary dictionary:
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in dictionary)
                {
                    // Keys are written as invariant strings, e.g. an int key 5 becomes "5".
                    writer.WritePropertyName(Convert.ToString(entry.Key, System.Globalization.CultureInfo.InvariantCulture));
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
                break;
            case IEnumerable enumerable:
                writer.WriteStartArray();
                foreach (object item in enumerable)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
                break;
            // Remaining numeric primitives such as short, byte or uint, and decimal, are written
            // through double.
            case IConvertible convertible when value.GetType().IsPrimitive || value is decimal:
                writer.WriteNumberValue(convertible.ToDouble(System.Globalization.CultureInfo.InvariantCulture));
                break;
            default:
                // Anything else is written as its ToString text.
                writer.WriteStringValue(value.ToString());
                break;
        }
    }
}
