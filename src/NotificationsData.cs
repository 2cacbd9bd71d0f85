/*
 * Holds a free-crystals reward value and, for each notification type, the time left before that
 * notification is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NotificationsData
{
    public int freeCrystalsReward;

    public Dictionary<NotificationType, float> timeLeftToShowNotifications =
        new Dictionary<NotificationType, float>();
}
