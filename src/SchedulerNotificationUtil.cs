using UnityEngine;
using System;

/// <summary>
/// SchedulerNotificationUtil.cs - calculations for scheduler notifications.
/// </summary>
public class SchedulerNotificationUtil: MonoBehaviour
{
    public const long WEEK_SECONDS = 604800L;
    /// <summary>
    /// Offsets notification ids so day ids 0..6 map to 65485..65491, apart from other notification
    /// ids.
    /// </summary>
    private const int ID_OFFSET = 65485;

    private long nowTime;

    /// <summary>
    /// Cancels scheduler repeating notification.
    /// </summary>
    /// <param name="scheduleDayOfTheWeekId"> schedule day of the week id.</param>
    public void CancelSchedulerNotification(int scheduleDayOfTheWeekId){
        LocalNotification.CancelNotification(scheduleDayOfTheWeekId + ID_OFFSET);
    }


    /// <summary>
    /// Sets scheduler repeating notification.
    /// </summary>
    /// <param name="scheduleDayOfTheWeekId"> schedule day of the week id.</param>
    /// <param name="scheduleHour"> Date that represents only scheduled time.</param>
    public void SetSchedulerNotification(int scheduleDayOfTheWeekId, DateTime scheduleHour)
    {

        DateTime now = DateTime.Now;

        // Order matters: clear the time, add the chosen hour, then move to the wanted weekday,
        // which may step into the next week.
        now = ResetHourMinutesAndSeconds(now);
        now = AddHoursToDate(now, scheduleHour);
        now = ChangeDayOfTheWeekToClosestWanted(now, scheduleDayOfTheWeekId);

        long scheduleTimeFromNowInSeconds = CalculateDateDiffrenceFromNowInSeconds(now);


        SetWeeklyNotification(scheduleDayOfTheWeekId, scheduleTimeFromNowInSeconds);
    }

    /// <summary>
    /// Sets weekly position notification.
    /// </summary>
    /// <param name="scheduleDayOfTheWeekId"> schedule day of the week id.</param>
    /// <param name="scheduleTimeFromNowInSeconds">Time from current date when scheduled date.</param>
    public void SetWeeklyNotification(int scheduleDayOfTheWeekId, long scheduleTimeFromNowInSeconds){
        // Repeats every WEEK_SECONDS (7*24*3600) after the first firing.
        LocalNotification.SendRepeatingNotification(scheduleDayOfTheWeekId + ID_OFFSET, scheduleTimeFromNowInSeconds, WEEK_SECONDS, "Guitar Lesson", "Scheduler: Time to learn!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
    }

    /// <summary>
    /// Resets time of date to time without specific hour, minutes and seconds.
    /// </summary>
    /// <returns>The hour minutes and seconds.</returns>
    /// <param name="dateTime">Date.</param>
    private DateTime ResetHourMinutesAndSeconds(DateTime dateTime) {
		// Milliseconds are kept, so the result is midnight plus the leftover fraction of a second.
		dateTime = dateTime.AddHours(-dateTime.Hour);
		dateTime = dateTime.AddMinutes(-dateTime.Minute);
		dateTime = dateTime.AddSeconds(-dateTime.Second);
		return dateTime;
	}

    /// <summary>
    /// Adds scheduled hours and minutes to date.
    /// </summary>
    /// <returns>The hours to date.</returns>
    /// <param name="date">Date.</param>
    /// <param name="hoursToAdd">Hours to add.</param>
	private DateTime AddHoursToDate(DateTime date, DateTime hoursToAdd){
		// Only the hour is used, so minutes in the chosen time never affect the schedule.
		int hours = hoursToAdd.Hour;
		date = date.AddHours(hours);
		return date;
	}

    /// <summary>
    /// Changes the to closest wanted day of the week id which appears in the past.
    /// </summary>
    /// <returns>The day of the week to closest wanted.</returns>
    /// <param name="date">Date.</param>
    /// <param name="wantedDayId">Wanted day of the week id.</param>
    private DateTime ChangeDayOfTheWeekToClosestWanted(DateTime date, int wantedDayId){
        switch (date.DayOfWeek)
        {
            case DayOfWeek.Monday:
                // Moves within the current Monday-based week. Example: today Thursday, wanted 1
                // (Tuesday) gives 1-3 = -2 days.
                date = date.AddDays(wantedDayId);
                break;
            case DayOfWeek.Tuesday:
                date = date.AddDays(wantedDayId - 1);
                break;
            case DayOfWeek.Wednesday:
                date = date.AddDays(wantedDayId - 2);
                break;
            case DayOfWeek.Thursday:
                date = date.AddDays(wantedDayId - 3);
                break;
            case DayOfWeek.Friday:
                date = date.AddDays(wantedDayId - 4);
                break;
            case DayOfWeek.Saturday:
                date = date.AddDays(wantedDayId - 5);
                break;
            case DayOfWeek.Sunday:
                date = date.AddDays(wantedDayId - 6);
                break;
        }

        date = AddOneWeekIfDateIsInThePast (date);
		
		return date;
	}

    /// <summary>
    /// Adds the one week if date is in past to keep unifrequence notifications.
    /// </summary>
    /// <returns>The one week if date is in past.</returns>
    /// <param name="date">Date.</param>
    private DateTime AddOneWeekIfDateIsInThePast (DateTime date){


        DateTime dateNow = DateTime.Now;

        // A time that is now or earlier is pushed a week ahead, so the first delay is always
        // positive.
        if (DateTime.Compare (date, dateNow) <= 0) {
			return date.AddDays (7);
		}
		return date;
	}

    /// <summary>
    /// Calculates the date diffrence from now in seconds.
    /// </summary>
    /// <returns>The date diffrence from now in seconds.</returns>
    /// <param name="date">Future date.</param>
    private long CalculateDateDiffrenceFromNowInSeconds(DateTime date) {

        // Both sides are converted to UTC so a daylight-saving shift does not skew the difference;
        // the int cast holds because the delay is at most about a week.
        TimeSpan timeUntilSchedule = date.ToUniversalTime() - DateTime.Now.ToUniversalTime();
		return (int)timeUntilSchedule.TotalSeconds;
	}

}
