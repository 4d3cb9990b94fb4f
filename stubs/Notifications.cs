// A plain stand-in for Unity's Android notifications (a device service): it keeps the registered channels,
// numbers each notification and prints one line for it instead of showing it on a device.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public enum Importance { Low }

    public class AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Importance Importance { get; set; }
        public string Description { get; set; }
    }

    public class AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        private static readonly Dictionary<string, AndroidNotificationChannel> channels = new Dictionary<string, AndroidNotificationChannel>();
        private static int lastId;

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => channels[channel.Id] = channel;

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            if (!channels.ContainsKey(channelId))
                throw new InvalidOperationException("no notification channel " + channelId);
            Console.WriteLine($"notification {++lastId} on {channelId}: {notification.Title} / {notification.Text} at {notification.FireTime:yyyy-MM-dd HH:mm:ss}");
            return lastId;
        }
    }
}
