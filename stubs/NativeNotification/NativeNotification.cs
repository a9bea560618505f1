// Stand-in for the native local-notification plugin's NativeNotification (phone notifications not available here).
using System.Collections.Generic;
using UnityEngine;

/// <summary>A scheduled notification as passed; Scheduled holds those pending.</summary>
public class NativeNotification
{
    public static readonly List<NativeNotification> Scheduled = new List<NativeNotification>();

    public int id;
    public string smallIcon, largeIcon, title, message, sound, bigPicture;
    public bool vibrate, lights, autoCancel;
    public Color color;
    public float delaySeconds;

    public static void CancelAllScheduledNotifications()
    {
        Scheduled.Clear();
    }

    public static void CreateNotification(int id, string smallIcon, string largeIcon, string title, string message, string sound,
        bool vibrate, Color color, bool lights, string bigPicture, bool autoCancel, float delaySeconds)
    {
        Scheduled.Add(new NativeNotification
        {
            id = id, smallIcon = smallIcon, largeIcon = largeIcon, title = title, message = message, sound = sound,
            vibrate = vibrate, color = color, lights = lights, bigPicture = bigPicture, autoCancel = autoCancel, delaySeconds = delaySeconds
        });
    }
}
