using System;
using System.Collections.Generic;
using UnityEngine;


public class NotificationsData
{
    [Serializable]
    public enum NotificationType
    {
    }

    public int freeCrystalsReward;

    public Dictionary<NotificationType, float> timeLeftToShowNotifications =
        new Dictionary<NotificationType, float>();
}
