namespace GameLib.NotificationCenter
{
    /// <summary>
    /// One posted notification: the object it is about and any extra payload.
    /// </summary>
    public class NotificationMessage
    {
        public NotificationMessage(object source, object userInfo)
        {
            Source = source;
            UserInfo = userInfo;
        }

        public object Source { get; private set; }
        public object UserInfo { get; private set; }
    }
}
