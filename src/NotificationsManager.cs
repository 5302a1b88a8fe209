using UnityEngine;
using System;
using Unity.Notifications.Android;

public class NotificationsManager : MonoBehaviour {
    void Awake()
    {
        RegisterForLocalNottifications();

        // create the game settings key if it's not set before
        if (!PlayerPrefs.HasKey("LastTime"))
        {
            // Only the key's presence marks a first launch here; the stored value is never read.
            PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());

            // create local notifications
            SetNottification(86400, "Frozen Lake Emergency Doctor", "Doctor, come quick, little clumsy patients need your help!", 11223310);   // 1 day

            // Every offset lands the sale reminder on a Saturday at the launch's time of day, e.g.
            // Monday + 432000 s (5 × 86400) = Saturday. A Saturday launch waits a full week
            // instead of firing at once.
            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    SetNottification(432000, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);   // last day of the sale (5 days)
                    break;
                case DayOfWeek.Tuesday:
                    SetNottification(345600, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);   // last day of the sale (4 days)
                    break;
                case DayOfWeek.Wednesday:
                    SetNottification(259200, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);   // last day of the sale (3 days)
                    break;
                case DayOfWeek.Thursday:
                    SetNottification(172800, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);   // last day of the sale (2 days)
                    break;
                case DayOfWeek.Friday:
                    SetNottification(86400, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);   // last day of the sale (1 day)
                    break;
                case DayOfWeek.Saturday:
                    SetNottification(604800, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);   // last day of the sale (7 days)
                    break;
                case DayOfWeek.Sunday:
                    SetNottification(518400, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);   // last day of the sale (6 days)
                    break;
            }
        }
        else
        {
            if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday || GlobalVariables.fullGameOwned)
            {
                // Cancelling id 11223311 before re-adding it keeps a single sale reminder pending.
                // Owners of the full game end up with none.
                CancelNottificationWithID(11223311);

                if (!GlobalVariables.fullGameOwned)
                {
                    // A Sunday launch pushes the sale reminder 518400 s, to the coming Saturday.
                    SetNottification(518400, "Frozen Lake Emergency Doctor", "Amazing offer – unlock all patients and tools at a lower price!", 11223311);
                }
            }

            // reset the daily notification for tomorrow
            CancelNottificationWithID(11223310);
            SetNottification(86400, "Frozen Lake Emergency Doctor", "Doctor, come quick, little clumsy patients need your help!", 11223310);   // 1 day
        }
    }

    /// <summary>
    /// timeOffset is in seconds from now; the same id replaces or cancels a reminder.
    /// </summary>
    public void SetNottification(int timeOffset, string title, string message, int id)
    {
        AndroidNotificationCenter.SendNotificationWithExplicitID(new AndroidNotification(title, message, DateTime.Now.AddSeconds(timeOffset)), "reminders", id);
    }

    public void CancelAllNotifications()
    {
        AndroidNotificationCenter.CancelAllNotifications();
    }

    public void CancelNottificationWithID(int id)
    {
        AndroidNotificationCenter.CancelNotification(id);
    }

    public void RegisterForLocalNottifications()
    {
        AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel { Id = "reminders", Name = "Reminders", Description = "Daily and sale reminders", Importance = Importance.Default });
    }
}
