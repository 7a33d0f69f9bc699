using System;

/// <summary>
/// Integer helpers.
/// </summary>
public static class IntConvert
{
    private static readonly Random _random = new Random();

    /// <summary>
    /// A random index from 0 to count - 1, as cocos' CCRANDOM_0_1() * count.
    /// </summary>
    public static int toCCRandomIndex(int count)
    {
        return _random.Next(count);
    }
}
