// Stand-in for the Android local notifications plug-in: it keeps the scheduled notifications and
// writes a line for each schedule and cancel; nothing is shown by a device.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotificationAndroid
{
    /// <summary>The scheduled notifications' messages by id.</summary>
    public static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message,
        Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        scheduled[id] = message;
        Console.WriteLine("[Notification] #" + id + " scheduled in " + delay + " s, every " + timeout + " s: " + title + " - " + message);
    }

    public static void CancelNotification(int id)
    {
        scheduled.Remove(id);
        Console.WriteLine("[Notification] #" + id + " cancelled");
    }
}
