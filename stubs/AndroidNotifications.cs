// Stand-in for Unity's Android local-notification API: the phone is not on this machine. It keeps the
// pending reminders by id, a new one with the same id replacing the old, and prints each call.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
	public enum Importance { Default = 3 }

	public class AndroidNotificationChannel
	{
		public string Id, Name, Description;
		public Importance Importance;
	}

	public struct AndroidNotification
	{
		public string Title, Text;
		public DateTime FireTime;

		public AndroidNotification(string title, string text, DateTime fireTime)
		{
			Title = title;
			Text = text;
			FireTime = fireTime;
		}
	}

	public static class AndroidNotificationCenter
	{
		public static Dictionary<int, AndroidNotification> pending = new Dictionary<int, AndroidNotification>();

		public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
		{
			Console.WriteLine("notifications: channel " + channel.Id + " registered");
		}

		public static void SendNotificationWithExplicitID(AndroidNotification notification, string channelId, int id)
		{
			pending[id] = notification;
			Console.WriteLine("notification " + id + " set for " + notification.FireTime + ": " + notification.Title + " - " + notification.Text);
		}

		public static void CancelNotification(int id)
		{
			pending.Remove(id);
			Console.WriteLine("notification " + id + " cancelled");
		}

		public static void CancelAllNotifications()
		{
			pending.Clear();
			Console.WriteLine("notifications: all cancelled");
		}
	}
}
