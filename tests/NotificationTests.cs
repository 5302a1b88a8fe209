/*
 * Checks the notifications scheduled at launch: a daily reminder about 24 hours ahead, cancelled
 * and set again on each relaunch, and a Saturday sale that disappears once the full game is owned.
 */
using System;
using System.Linq;
using Unity.Notifications.Android;
using Xunit;

public class NotificationTests : Game
{
	[Fact]
	public void FirstLaunchSchedulesTheDailyReminderAndTheSaleOnSaturday()
	{
		DateTime daily = AndroidNotificationCenter.pending[11223310].FireTime, sale = AndroidNotificationCenter.pending[11223311].FireTime;
		// The 23.9 lower bound allows six minutes between scheduling and this check.
		Assert.InRange((daily - DateTime.Now).TotalHours, 23.9, 24);
		Assert.Equal(DayOfWeek.Saturday, sale.DayOfWeek);
		// The 0.9-day minimum means a Saturday launch must target next Saturday.
		Assert.InRange((sale - DateTime.Now).TotalDays, 0.9, 7);
	}

	[Fact]
	public void LaterLaunchesSetTheDailyReminderAgainAndDropTheSaleForFullGameOwners()
	{
		Relaunch();
		Assert.Contains("notification 11223310 cancelled\nnotification 11223310 set for " + DateTime.Now.AddDays(1).ToString("d"), Output);
		Assert.Equal(new[] { 11223310, 11223311 }, AndroidNotificationCenter.pending.Keys.OrderBy(id => id));
		Assert.Equal(DayOfWeek.Saturday, AndroidNotificationCenter.pending[11223311].FireTime.DayOfWeek);
		ZenvirixAndroidInApps.Instance.paid.Add("fullgame");
		Run("buy fullgame");
		Relaunch();
		Assert.Equal(new[] { 11223310 }, AndroidNotificationCenter.pending.Keys);
	}
}
