using System.Text;

/// <summary>
/// String helpers; equals is callable as a.equals(b).
/// </summary>
public static class StringConvert
{
    /// <summary>
    /// Length in UTF-8 bytes, so "abc" is 3 and "中文" is 6; null is 0.
    /// </summary>
    public static int GetUTF8Length(string value)
    {
        return value == null ? 0 : Encoding.UTF8.GetByteCount(value);
    }

    public static bool equals(this string value, string other)
    {
        return string.Equals(value, other);
    }
}
