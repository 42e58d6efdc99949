// Stand-in for the SimpleAndroidNotifications plugin: no system notification is posted; scheduling logs and keeps the notification in NotificationManager.scheduled, and CancelAll clears that list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Star
    }

    public class ScheduledNotification
    {
        public readonly DateTime time;
        public readonly string message;

        internal ScheduledNotification(DateTime aTime, string aMessage)
        {
            time = aTime;
            message = aMessage;
        }
    }

    public static class NotificationManager
    {
        private static readonly List<ScheduledNotification> s_scheduled = new List<ScheduledNotification>();

        // Test/host access: the notifications scheduled and not cancelled.
        public static IReadOnlyList<ScheduledNotification> scheduled { get { return s_scheduled; } }

        public static void SendWithAppIcon(TimeSpan aDelay, string aTitle, string aMessage, Color aSmallIconColor, NotificationIcon aSmallIcon)
        {
            ScheduledNotification notification = new ScheduledNotification(DateTime.Now + aDelay, aMessage);
            s_scheduled.Add(notification);
            Debug.Log("Notification scheduled for " + notification.time + ": " + aTitle + " - " + aMessage);
        }

        public static void CancelAll()
        {
            Debug.Log("Notifications cancelled: " + s_scheduled.Count);
            s_scheduled.Clear();
        }
    }
}
