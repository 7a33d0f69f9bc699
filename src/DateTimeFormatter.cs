/// <summary>
/// Formats a number of seconds as a clock count-down. ClockMinute joins minutes and seconds with
/// a colon, two digits each, and lets the minutes run past 59: 7505 s gives 125:05.
/// </summary>
public class DateTimeFormatter
{
    public static readonly DateTimeFormatter ClockMinute = new DateTimeFormatter();

    private DateTimeFormatter()
    {
    }

    public string GetFormatString(int seconds)
    {
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
