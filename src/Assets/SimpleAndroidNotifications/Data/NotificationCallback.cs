/*
 * Holds an integer id and a string of data for a notification callback.
 */
namespace Assets.SimpleAndroidNotifications.Data
{
    public class NotificationCallback
    {
        public int Id;
        public string Data;
    }
}
