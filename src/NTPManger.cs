using System;

/// <summary>
/// The game's clock: this machine's UTC time in Unix seconds (the game compares saved stamps with
/// it, e.g. offline time and boost expiry).
/// </summary>
public class NTPManger
{
    private static NTPManger _instance;

    public static NTPManger Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NTPManger();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Whole seconds.
    /// </summary>
    public int time
    {
        get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    /// <summary>
    /// Seconds with their fraction.
    /// </summary>
    public double doubleTime
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0; }
    }
}
