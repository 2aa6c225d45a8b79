/*
 * Schedules a week of repeating local notifications on first run and remembers this in
 * PlayerPrefs. Start checks the RegularNotificationsSet flag. SetAllNotifications schedules
 * thirteen repeating notifications and only then writes the flag, so a run that stops partway
 * schedules them again on the next launch. Each notification's text is picked at scheduling time
 * from a list chosen by the weekday on which it first fires.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class NotificationsScript : MonoBehaviour {
	/// <summary>
	/// 604800 is 7 × 86400, so each notification repeats weekly.
	/// </summary>
	public const long WEEK_SECONDS = 604800;
	public const long DAY_SECONDS = 86400;
	public string[] notifTextsRegular = {"Show your friends how to play", "Show your family", "Don’t forget your lesson today", "Time for fun! Let’s go!", "Don’t miss your reward today", "You gonna lose you reward today!", "Chopin is waiting for you", "Bach is wating for you", "Get your daily reward"};
	public string[] notifTextsFriday = {"Weekend is coming. Have fun!", "Let’s play before weekend"};
	public string[] notifTextsSaturday = {"Weekend! Let’s have some fun playing", "Weekend is no excuse. Let’s play!", "Show time. Let’s play"};

	/// <summary>
	/// Added to every local id, so ids 1 to 13 become 1685 to 1697 in LocalNotification; the cancel
	/// calls add the same offset.
	/// </summary>
	private int idModifier = 1684;
	/// <summary>
	/// One generator for all the texts: generators made in the same tick repeat each other.
	/// </summary>
	private System.Random rng = new System.Random();
	
	// Use this for initialization
	void Start () {
		if (!WasNotificationsSet ()) {
			SetAllNotifications ();
		}
	}
	
	private void SetAllNotifications() {

		// First firings are 12 hours apart, from 12 hours (43200 s) for id 1 to 156 hours for id
		// 13, so the thirteen notifications cover six and a half days before their weekly repeat.
		SetRepeatingNotification (1, 12 * 60 * 60, WEEK_SECONDS);
		SetRepeatingNotification (2, DAY_SECONDS, WEEK_SECONDS);
		                          
		// 1 dia e meio
		SetRepeatingNotification (3, 60 * 60 * 36, WEEK_SECONDS);
		                          
		SetRepeatingNotification (4, DAY_SECONDS * 2, WEEK_SECONDS);
		SetRepeatingNotification (5, 60 * 60 * 60, WEEK_SECONDS);
		SetRepeatingNotification (6, DAY_SECONDS * 3, WEEK_SECONDS);
		SetRepeatingNotification (7, 60 * 60 * 84, WEEK_SECONDS);
		SetRepeatingNotification (8, DAY_SECONDS * 4, WEEK_SECONDS);
		SetRepeatingNotification (9, 60 * 60 * 108, WEEK_SECONDS);
		SetRepeatingNotification (10, DAY_SECONDS * 5, WEEK_SECONDS);
		SetRepeatingNotification (11, 60 * 60 * 132, WEEK_SECONDS);
		SetRepeatingNotification (12, DAY_SECONDS * 6, WEEK_SECONDS);
		SetRepeatingNotification (13, 60 * 60 * 156, WEEK_SECONDS);

		NotificationsWasSet();
	}
	
	private void CancelAllNotifications() {
		LocalNotification.CancelNotification (1 + idModifier);
		LocalNotification.CancelNotification (2 + idModifier);
		LocalNotification.CancelNotification (3 + idModifier);
		LocalNotification.CancelNotification (4 + idModifier);
		LocalNotification.CancelNotification (5 + idModifier);
		LocalNotification.CancelNotification (6 + idModifier);
		LocalNotification.CancelNotification (7 + idModifier);
		LocalNotification.CancelNotification (8 + idModifier);
		LocalNotification.CancelNotification (9 + idModifier);
		LocalNotification.CancelNotification (10 + idModifier);
		LocalNotification.CancelNotification (11 + idModifier);
		LocalNotification.CancelNotification (12 + idModifier);
		LocalNotification.CancelNotification (13 + idModifier);
		}

	private bool WasNotificationsSet() {
		// A missing key returns -1, and any stored value other than -1 counts as already set.
		if (PlayerPrefs.GetInt ("RegularNotificationsSet", -1) == -1) {
			return false;
				}
		return true;
		}
	
	private void NotificationsWasSet() {
		PlayerPrefs.SetInt ("RegularNotificationsSet", 1);
		}
	
	private void SetNotification(int id, long seconds) {
		string message = GetMessage (seconds);
		
		// Unlike SetRepeatingNotification, this schedules a single notification, titled Guitar.
		LocalNotification.SendNotification (id + idModifier, seconds, "Guitar", 
		                                    message,
		                                    new Color32 (0xff, 0x44, 0x44, 255), 
		                                    true, true, true, "app_icon");
	}

	// Seconds is the initial date
	// Timeout is the delay to reapeat
	private void SetRepeatingNotification(int id, long seconds, long timeout) {
		// The message is computed once, from the weekday of the first firing, and passed along
		// with the weekly timeout.
		LocalNotification.SendRepeatingNotification (id + idModifier, seconds, timeout, "Guitar Lesson", 
		                                    GetMessage(seconds),
		                                    new Color32 (0xff, 0x44, 0x44, 255), 
		                                    true, true, true, string.Empty);
	}
	
	private string GetMessage(long timeFromNowInSeconds) {
		DayOfWeek dayOfWeek = CheckDayOfTheWeek(timeFromNowInSeconds);
		return GetRandomNotification(dayOfWeek);
	}
	
	private DayOfWeek CheckDayOfTheWeek(long timeFromNowInSeconds) {
		DateTime now = DateTime.Now;
		// This uses local time. A 12-hour delay scheduled on Thursday at 20:00 lands on Friday at
		// 08:00, so the Friday texts are used.
		now = now.AddSeconds (timeFromNowInSeconds);
		return now.DayOfWeek;
	}
	
	private string GetRandomNotification(DayOfWeek dayOfWeek) 
	{
		int index;
		// Next's upper bound is exclusive, so the index stays inside the chosen array; the
		// two-entry Friday list yields 0 or 1.
		switch (dayOfWeek) 
		{
		case DayOfWeek.Friday: 			
			index = rng.Next(0, notifTextsFriday.Length);
			return notifTextsFriday[index];
		case DayOfWeek.Saturday: 
			index = rng.Next(0, notifTextsSaturday.Length);
			return notifTextsSaturday[index];
		default: 
			index = rng.Next(0, notifTextsRegular.Length);
			return notifTextsRegular[index];
		}
	}
}
