using UnityEngine;
using Unity.Notifications.Android;

/// <summary>
/// Registers a low-importance channel and schedules one reminder per scene start.
/// </summary>
public class notify : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AndroidNotificationChannel c = new AndroidNotificationChannel()
        {
            Id = "channel_id",
            Name = "Notifications Channel",
            Importance = Importance.Low,
            Description = "Reminder notifications"
        };
        // The channel must exist before a notification with its id is sent.
        AndroidNotificationCenter.RegisterNotificationChannel(c);

        // Create a notification that will appear
        // in 1 minute.
        var notification = new AndroidNotification
        {
            Title = "Come Back!",
            Text = "You Kek",
            FireTime = System.DateTime.Now.AddMinutes(1)
        };

        // A new reminder is queued one minute ahead on every Start. Earlier ones are not
        // cancelled.
        AndroidNotificationCenter.SendNotification(
            notification, "channel_id");
    }
}
