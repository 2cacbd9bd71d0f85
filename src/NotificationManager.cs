/*
 * Forwards cancel and schedule calls to the SimpleAndroidNotifications library through static
 * methods, so callers never need the singleton instance.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
    protected NotificationManager()
    {
    }

    public static void CancelAll()
    {
        // The full namespace is required here because this class has the same name as the library
        // type.
        Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
    }

    public static void SendWithAppIcon(TimeSpan time, string title, string text, Color smallIconColor,
        Enums.NotificationIcon smallIcon = Enums.NotificationIcon.Bell, bool sound = false)
    {
        Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(time, title, text, smallIconColor, smallIcon, sound);
    }
}
