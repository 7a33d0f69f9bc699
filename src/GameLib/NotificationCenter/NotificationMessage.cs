namespace GameLib.NotificationCenter
{
    /// <summary>
    /// One posted notification: its name, the object it is about and any extra payload.
    /// </summary>
    public class NotificationMessage
    {
        public NotificationMessage(string name, object source, object userInfo)
        {
            Name = name;
            Source = source;
            UserInfo = userInfo;
        }

        public string Name { get; private set; }
        public object Source { get; private set; }
        public object UserInfo { get; private set; }
    }
}
