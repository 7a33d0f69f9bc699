using System;

/// <summary>
/// Double-precision counterparts of the Mathf helpers, for gold and other large amounts.
/// </summary>
public static class Mathd
{
    public static double Max(double a, double b)
    {
        return Math.Max(a, b);
    }

    public static double Pow(double value, double power)
    {
        return Math.Pow(value, power);
    }
}
