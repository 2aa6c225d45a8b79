// Stand-in for the phone's local notification plug-in: keeps the scheduled notifications and prints
// each call with id, delay, repeat, title and text.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    /// <summary>The notifications waiting to fire, by id: "delay/repeat seconds title: text".</summary>
    public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Schedule(id, delay + "s once " + title + ": " + message);
    }

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Schedule(id, delay + "s every " + timeout + "s " + title + ": " + message);
    }

    public static void CancelNotification(int id)
    {
        Scheduled.Remove(id);
        Debug.Log("Notification " + id + " cancelled");
    }

    static void Schedule(int id, string what)
    {
        Scheduled[id] = what;
        Debug.Log("Notification " + id + " in " + what);
    }
}
