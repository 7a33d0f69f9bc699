/// <summary>
/// String constants naming the unlock-finished and refresh-finished notifications.
/// </summary>
public class EventNotification
{
	public const string UnlockOver = "UnlockOver";

	public const string RefreshOver = "RefreshOver";
}
