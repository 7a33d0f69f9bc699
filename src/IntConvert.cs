using System;

/// <summary>
/// Integer helpers.
/// </summary>
public static class IntConvert
{
    private static readonly Random _random = new Random();

    /// <summary>
    /// A random index from 0 to count - 1, as cocos' CCRANDOM_0_1() * count; 0 when count is not
    /// positive.
    /// </summary>
    public static int toCCRandomIndex(int count)
    {
        if (count <= 0)
        {
            return 0;
        }
        return _random.Next(count);
    }
}
