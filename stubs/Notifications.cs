// Stand-in for the Area730 Android notifications plug-in: the scheduled notifications are kept by
// id and printed, not posted to a device.
using System;
using System.Collections.Generic;

namespace Area730.Notifications
{
    public class Notification
    {
        public int id;
        public string text;
        public TimeSpan delay;
        public TimeSpan interval;
    }

    public class NotificationBuilder
    {
        private Notification _notification;

        /// <summary>
        /// Unlike the real plug-in, which passes them on to the Android notification, this stub
        /// drops the title here, along with the ticker, icons, defaults, repeating and auto-cancel
        /// set below.
        /// </summary>
        public NotificationBuilder(int id, string title, string text)
        {
            _notification = new Notification { id = id, text = text };
        }

        public NotificationBuilder setTicker(string ticker)
        {
            return this;
        }

        public NotificationBuilder setLargeIcon(string icon)
        {
            return this;
        }

        public NotificationBuilder setSmallIcon(string icon)
        {
            return this;
        }

        public NotificationBuilder setDefaults(int defaults)
        {
            return this;
        }

        public NotificationBuilder setDelay(TimeSpan delay)
        {
            _notification.delay = delay;
            return this;
        }

        public NotificationBuilder setInterval(TimeSpan interval)
        {
            _notification.interval = interval;
            return this;
        }

        public NotificationBuilder setRepeating(bool repeating)
        {
            return this;
        }

        public NotificationBuilder setAutoCancel(bool autoCancel)
        {
            return this;
        }

        public Notification build()
        {
            return _notification;
        }
    }

    public static class AndroidNotifications
    {
        public static Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();

        public static void scheduleNotification(Notification n)
        {
            scheduled[n.id] = n;
            Console.WriteLine("Notification " + n.id + " scheduled: \"" + n.text + "\" in " + n.delay + ", every " + n.interval);
        }

        public static void cancelNotification(int id)
        {
            scheduled.Remove(id);
            Console.WriteLine("Notification " + id + " cancelled");
        }
    }
}
