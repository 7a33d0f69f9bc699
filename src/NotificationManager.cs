using UTNotifications;

/// <summary>
/// Local notifications: registered once per install, set up on each login, and a reminder to come
/// back scheduled whenever the player leaves the game.
/// </summary>
public class NotificationManager : SingletonData<NotificationManager>
{
    public const int LoginNotificationId = 1;

    /// <summary>
    /// The come-back reminder shows a day after the player left.
    /// </summary>
    public const int LoginNotificationDelay = 24 * 60 * 60;

    /// <summary>
    /// Asks the device for permission to show notifications.
    /// </summary>
    public void Register()
    {
        Manager.Instance.Initialize(false);
    }

    /// <summary>
    /// The player is back: sets the manager up and takes away the reminders still waiting.
    /// </summary>
    public void HandleLogin()
    {
        Manager.Instance.Initialize(false);
        Manager.Instance.CancelAllNotifications();
    }

    public bool GetNotificationsAllowed()
    {
        return Manager.Instance.NotificationsAllowed();
    }

    /// <summary>
    /// Schedules the come-back reminder, replacing the one scheduled before.
    /// </summary>
    public void ScheduleLogin()
    {
        string title = Common.LocalizedStringForKey("AppName");
        string text = Common.LocalizedStringForKey("Your sheep miss you! Come back and collect your earnings.");
        Manager.Instance.ScheduleNotification(LoginNotificationDelay, title, text, LoginNotificationId);
    }
}
