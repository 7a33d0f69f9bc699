/*
 * Declares the callback signature that receives a notification message.
 */
namespace GameLib.NotificationCenter
{
    public delegate void NotificationDelegate(NotificationMessage msg);
}
