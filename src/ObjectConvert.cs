using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// Conversions of loosely typed values (parsed JSON, notification payloads, enums); callable as
/// ObjectConvert.x(value) or as value.x().
/// </summary>
public static class ObjectConvert
{
    /// <summary>
    /// Unit names of toMPString, one per power of 1000: K, M, B, T, then aa, ab, ... az, ba, ...
    /// </summary>
    private static readonly string[] _baseUnits = { "", "K", "M", "B", "T" };

    public static int toInt(this object value)
    {
        return toInt(value, 0);
    }

    /// <summary>
    /// Numbers are truncated toward zero; enums give their value; strings are parsed.
    /// </summary>
    public static int toInt(object value, int defaultValue)
    {
        switch (value)
        {
            case null:
                return defaultValue;
            case int i:
                return i;
            case long l:
                return (int)l;
            case bool b:
                return b ? 1 : 0;
            case Enum e:
                return Convert.ToInt32(e, CultureInfo.InvariantCulture);
            case string s:
                int parsed;
                if (int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
                {
                    return parsed;
                }
                double d;
                if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) && !double.IsNaN(d))
                {
                    return (int)d;
                }
                return defaultValue;
        }

        double number = toDouble(value, double.NaN);
        return double.IsNaN(number) ? defaultValue : (int)number;
    }

    public static double toDouble(object value, double defaultValue)
    {
        switch (value)
        {
            case null:
                return defaultValue;
            case double d:
                return d;
            case float f:
                return f;
            case int i:
                return i;
            case long l:
                return l;
            case bool b:
                return b ? 1 : 0;
            case string s:
                double parsed;
                if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
                {
                    return parsed;
                }
                return defaultValue;
            case IConvertible c:
                return c.ToDouble(CultureInfo.InvariantCulture);
        }
        return defaultValue;
    }

    /// <summary>
    /// Numbers are true when not zero; strings "true"/"false" and numbers in strings are read.
    /// </summary>
    public static bool toBool(this object value, bool defaultValue)
    {
        switch (value)
        {
            case null:
                return defaultValue;
            case bool b:
                return b;
            case string s:
                bool parsed;
                if (bool.TryParse(s.Trim(), out parsed))
                {
                    return parsed;
                }
                double d;
                if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d != 0;
                }
                return defaultValue;
        }

        double number = toDouble(value, double.NaN);
        return double.IsNaN(number) ? defaultValue : number != 0;
    }

    /// <summary>
    /// The value itself when it is a Dictionary&lt;string, object&gt;, a copy with string keys for
    /// any other dictionary, else null.
    /// </summary>
    public static Dictionary<string, object> toDictionary(this object value)
    {
        Dictionary<string, object> dictionary = value as Dictionary<string, object>;
        if (dictionary != null)
        {
            return dictionary;
        }

        IDictionary other = value as IDictionary;
        if (other == null)
        {
            return null;
        }

        dictionary = new Dictionary<string, object>();
        foreach (DictionaryEntry entry in other)
        {
            dictionary[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = entry.Value;
        }
        return dictionary;
    }

    /// <summary>
    /// Numbers in invariant form, enums by name, null as defaultValue.
    /// </summary>
    public static string toString(this object value, string defaultValue = null)
    {
        if (value == null)
        {
            return defaultValue;
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public static bool isNull(object value)
    {
        return value == null;
    }

    /// <summary>
    /// Calls the target's parameterless instance method of that name, public or not.
    /// </summary>
    public static void invokeMethod(object target, string methodName)
    {
        MethodInfo method = target.GetType().GetMethod(methodName,
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        method.Invoke(target, null);
    }

    /// <summary>
    /// A gold amount as the game shows it: below 1000 the whole number, above that three digits and
    /// the unit of its power of 1000, cut down rather than rounded: 999 -> "999", 1000 -> "1.00K",
    /// 9999 -> "9.99K", 123456 -> "123K", 1e15 -> "1.00aa". A string is read as a number first
    /// (one that is not a number is returned as it is).
    /// </summary>
    public static string toMPString(this object value)
    {
        string text = value as string;
        double number;
        if (text != null)
        {
            if (!double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return text;
            }
        }
        else
        {
            number = toDouble(value, 0);
        }

        if (double.IsNaN(number))
        {
            return "0";
        }

        string sign = number < 0 ? "-" : string.Empty;
        number = Math.Abs(number);
        if (double.IsInfinity(number))
        {
            return sign + "∞";
        }

        if (number < 1000)
        {
            return sign + Math.Min(999, Math.Floor(number * (1 + 1e-12))).ToString("0", CultureInfo.InvariantCulture);
        }

        int power = 0;
        double scaled = number;
        while (scaled >= 1000)
        {
            scaled /= 1000;
            power++;
        }

        // Cut to three significant digits; the small factor keeps 1.15 from reading as 1.1499...,
        // and the cap keeps a value just below the next step (9.9999) from reading as 10.00.
        string digits;
        if (scaled < 10)
        {
            digits = (Math.Min(999, Math.Floor(scaled * 100 * (1 + 1e-12))) / 100).ToString("0.00", CultureInfo.InvariantCulture);
        }
        else if (scaled < 100)
        {
            digits = (Math.Min(999, Math.Floor(scaled * 10 * (1 + 1e-12))) / 10).ToString("0.0", CultureInfo.InvariantCulture);
        }
        else
        {
            digits = Math.Min(999, Math.Floor(scaled * (1 + 1e-12))).ToString("0", CultureInfo.InvariantCulture);
        }

        return sign + digits + unitName(power);
    }

    private static string unitName(int power)
    {
        if (power < _baseUnits.Length)
        {
            return _baseUnits[power];
        }

        int index = power - _baseUnits.Length;
        StringBuilder name = new StringBuilder();
        name.Append((char)('a' + (index / 26) % 26));
        name.Append((char)('a' + index % 26));
        return name.ToString();
    }
}
