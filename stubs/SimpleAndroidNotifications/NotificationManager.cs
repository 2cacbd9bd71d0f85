// Stands in for the Simple Android Notifications plugin: scheduled notifications are kept in a list and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class Enums
    {
        public enum NotificationIcon { Bell }
    }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public Color SmallIconColor;
        public Enums.NotificationIcon SmallIcon;
        public bool Sound;
    }

    public static class NotificationManager
    {
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        private static int lastId;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor,
            Enums.NotificationIcon smallIcon = Enums.NotificationIcon.Bell, bool sound = false)
        {
            var notification = new NotificationParams { Id = ++lastId, Delay = delay, Title = title, Message = message,
                SmallIconColor = smallIconColor, SmallIcon = smallIcon, Sound = sound };
            Scheduled.Add(notification);
            // Only records and prints it, where the plugin schedules an Android notification to
            // show after the delay.
            Console.Error.WriteLine("Notification " + notification.Id + " in " + delay + ": " + title + " - " + message);
            return notification.Id;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Console.Error.WriteLine("Notifications cancelled");
        }
    }
}
