/*
 * Checks the local notifications that the Scheduler screen and the main screen register, read back
 * through LocalNotification.Scheduled. Each value there begins with a delay in seconds and a
 * repeat period of 604800 s, which is one week.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ReminderTest : GameTest
{
    [Fact]
    public void SchedulerDaysAreOnAtNoonAtFirstAndKeepTheirChangedStateAndHour()
    {
        Open("Scheduler");
        // Seven reminders are registered, one per scheduler day, under seven consecutive ids.
        Assert.Equal(Enumerable.Range(65485, 7), LocalNotification.Scheduled.Keys.OrderBy(k => k));
        Assert.All(LocalNotification.Scheduled.Values, v => Assert.Contains("every 604800s Guitar Lesson: Scheduler: Time to learn!", v));
        long delay = long.Parse(LocalNotification.Scheduled[65485].Split('s')[0]);
        // The first delay is positive and at most one week ahead.
        Assert.InRange(delay, 1, 604800);

        // Unchecking day 2 cancels its reminder, whose id is 65485 + 2, and a slider value of 0.75
        // sets the hour for day 3 to 18:00.
        Do("click Check2", "slide Slider3 0.75");
        Assert.False(LocalNotification.Scheduled.ContainsKey(65487));
        Assert.Equal(0, PlayerPrefs.GetInt("SchedulerDay2"));
        Assert.Equal("18:00", PlayerPrefs.GetString("SchedulerDayTime3"));

        // Reopening the screen reads the saved PlayerPrefs back into its controls.
        Open("Scheduler");
        string days = Do("show");
        Assert.Contains("Check2Label: No", days);
        Assert.Contains("Check3Label: Yes", days);
        Assert.Contains("Hour3: 18:00", days);
        Assert.Contains("Slider3: 0.75", days);
        Do("click Check2");
        Assert.True(LocalNotification.Scheduled.ContainsKey(65487));
        Do("click Back");
        Assert.Equal("GuitarScene", Scene);
    }

    [Fact]
    public void ThirteenWeeklyRemindersAreScheduledOncePerInstall()
    {
        Open("GuitarScene");
        Assert.Equal(Enumerable.Range(1685, 13), LocalNotification.Scheduled.Keys.OrderBy(k => k));
        Assert.StartsWith("43200s every 604800s Guitar Lesson: ", LocalNotification.Scheduled[1685]);
        Assert.StartsWith("561600s every 604800s", LocalNotification.Scheduled[1697]);

        // Clearing the list and reopening the screen shows that nothing is registered a second
        // time.
        LocalNotification.Scheduled.Clear();
        Open("GuitarScene");
        Assert.Empty(LocalNotification.Scheduled);
    }
}
