/*
 * Wraps local notification scheduling and keeps an on/off flag in PlayerPrefs. EnableNotification
 * schedules the daily-bonus reminder for when DataHadler.Delay has passed since the saved
 * StartTime, and DisableNotification cancels all pending notifications.
 */
using UnityEngine;
using System;

public class NotificationHandler
{
    public static int NotificationStaus
    {
        get
        {
            // GetInt returns 0 when the key was never set.
            return PlayerPrefs.GetInt("NotificationStaus");
        }
        set
        {
            PlayerPrefs.SetInt("NotificationStaus", value);
        }

    }

    public static void Notification(string str, float hours, float min, float sec)
    {
        // Folds the parts into one delay, so 1 h 30 min 0 s gives 5400 s.
        LocalNotifications.Schedule(str, TimeSpan.FromSeconds(hours * 3600 + min * 60 + sec), NotificationExecuteMode.Inexact);
    }

    public static void DisableNotification()
    {
        LocalNotifications.CancelAll();
    }

    public static void EnableNotification()
    {
        string dateString = PlayerPrefs.GetString("StartTime");
        // No StartTime is stored until the first crate is broken; the bonus is ready then.
        double seconds = (DateTime.Now - (dateString == string.Empty ? DateTime.MinValue : DateTime.Parse(dateString))).TotalSeconds;
        TimeSpan remaining = DataHadler.Delay - TimeSpan.FromSeconds(seconds);
        // If the delay has already passed, the reminder is scheduled 3 seconds from now.
        if (remaining < new TimeSpan(0, 0, 0, 0))
        {
            Notification("Hey there, Your daily Bonus is ready to claim. Break the crate!!!!", 0, 0, 3);
        }
        else
        {
            Notification("Hey there, Your daily Bonus is ready to claim. Break the crate!!!!", remaining.Hours, remaining.Minutes, remaining.Seconds);
        }
    }

}
