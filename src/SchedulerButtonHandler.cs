using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// SchedulerButtonHandler.cs - handler of all buttons and sliders in scheduler.
/// </summary>
public class SchedulerButtonHandler : MonoBehaviour
{

    private Dictionary<int, SchedulerDay> days;
    private AudioSource clickSoundSource;

    /// <summary>
    /// The "H:mm" form from Substring(1) parses both one- and two-digit hours, since "H" accepts 1
    /// or 2 digits.
    /// </summary>
    private string _timeFormat = "HH:mm";
    private string _initTimeForPractice = "12:00";


    /// <summary>
    /// Initialization of SchedulerButtonHandler instance.
    /// </summary>
    void Awake()
    {
        clickSoundSource = gameObject.AddComponent<AudioSource>();
        clickSoundSource.clip = (Resources.Load("MenuSounds/Button1") as AudioClip);
        GetSchedulerValues();
    }

    /// <summary>
    /// Method is called when pressing button associated with day of the week.
    /// </summary>
    public void HandleDayButton(int id)
    {
        if (days == null)
        {
            return;
        }

        clickSoundSource.Play();

        // Toggles the UI label first; the returned state drives the notification and the stored
        // prefs.
        bool isOn = SwitchModeAndReturnCurrentState(id);


        float progress = GameObject.Find("SliderHolder" + id).GetComponentInChildren<Slider>().value;

        SetNotifications(id, isOn, DateFromProgressBar(progress));
        SetPlayerPrefs(id, isOn, StringFromProgressBar(progress));
    }

    /// <summary>
    /// Method is called when player changes hour progress bar.
    /// </summary>
    public void HandleSliderChangeValue(int id)
    {
        if (days == null)
        {
            return;
        }
        clickSoundSource.Play();

        float value = GameObject.Find("SliderHolder" + id).GetComponentInChildren<Slider>().value;

        // Every slider change cancels and re-creates the weekly notification for that day.
        ChangeHourView(id, value);
        SetNotifications(id, IsModeOn(id), DateFromProgressBar(value));
        SetPlayerPrefs(id, IsModeOn(id), StringFromProgressBar(value));
    }

    /// <summary>
    /// Method is called when pressing return (back) button.
    /// </summary>
    public void HandleBackButton()
    {
        clickSoundSource.Play();
        Application.LoadLevel("GuitarScene");
    }


    /// <summary>
    /// Method that sets scheduler notifications.
    /// </summary>
    private void SetNotifications(int dayId, bool isOn, DateTime time)
    {
        SchedulerNotificationUtil util = new SchedulerNotificationUtil();


        // Cancels only when the stored flag is on, so the flag must be written after this call,
        // which is why SetPlayerPrefs runs after SetNotifications.
        if (PlayerPrefs.GetInt("SchedulerDay" + dayId, 0) != 0)
        {
            util.CancelSchedulerNotification(dayId);
        }

        if (isOn)
        {
            util.SetSchedulerNotification(dayId, time);
        }
    }

    /// <summary>
    /// Represents a hour in slider holder.
    /// </summary>
    private void ChangeHourView(int id, float value)
    {
        Text text = GameObject.Find("SliderHolder" + id).GetComponentInChildren<Text>();
        text.text = StringFromProgressBar(value);
    }

    /// <summary>
    /// Sets player prefs - data for scheduler.
    /// </summary>
    private void SetPlayerPrefs(int id, bool isOn, String time)
    {
        // Stored as "SchedulerDayTime<id>" (HH:mm) and "SchedulerDay<id>" (1 on, 0 off).
        PlayerPrefs.SetString("SchedulerDayTime" + id, time);


        if (isOn)
        {
            days[id].IsChecked = 1;
            PlayerPrefs.SetInt("SchedulerDay" + id, 1);
        }
        else
        {
            days[id].IsChecked = 0;
            PlayerPrefs.SetInt("SchedulerDay" + id, 0);
        }
    }

    /// <summary>
    /// Checks if mode is on.
    /// </summary>
    /// <returns><c>true</c>, if mode is on, <c>false</c> if mode is off.</returns>
    private bool IsModeOn(int modeId)
    {
        Text text = GameObject.Find("Check" + modeId).GetComponentInChildren<Text>();
        if (text.text.Equals("Yes"))
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Swichs the mode and returns current state.
    /// </summary>
    /// <returns><c>true</c>, if mode and return current state was switched, <c>false</c> otherwise.</returns>
    private bool SwitchModeAndReturnCurrentState(int id)
    {
        Text isCheckedText = GameObject.Find("Check" + id).GetComponentInChildren<Text>();
        if (isCheckedText.text.Equals("Yes"))
        {
            isCheckedText.text = "No";
            return false;
        }
        else
        {
            isCheckedText.text = "Yes";
            return true;
        }
    }

    /// <summary>
    /// Gets the scheduler values from local memory.
    /// </summary>
    private void GetSchedulerValues()
    {

        // Day ids 0..6 are counted from Monday, matching ChangeDayOfTheWeekToClosestWanted.
        days = new Dictionary<int, SchedulerDay>();

        for (int i = 0; i < 7; i++)
        {
            SchedulerDay day = new SchedulerDay();
            days.Add(i, day);
            days[i].IsChecked = PlayerPrefs.GetInt("SchedulerDay" + i, -1);

            // A missing pref turns on every day at 12:00 and stores that, so later runs take the
            // other branch.
            if (days[i].IsChecked == -1) //if app is run first time or failure / clearing data
            {
                days[i].IsChecked = 1;
                days[i].Time = DateFromString(_initTimeForPractice);
                SetNotifications(i, true, DateFromString(_initTimeForPractice));
                SetPlayerPrefs(i, true, _initTimeForPractice);

                GameObject.Find("Check" + i).GetComponentInChildren<Text>().text = "Yes";
            }


            // Read after the first-run block so freshly stored defaults are picked up.
            string timeString = PlayerPrefs.GetString("SchedulerDayTime" + i);
            days[i].Time = DateFromString(timeString);

            if (days[i].IsChecked == 1)
            {
                GameObject.Find("Check" + i).GetComponentInChildren<Text>().text = "Yes";
                GameObject.Find("SliderHolder" + i).GetComponentInChildren<Text>().text = timeString;
                GameObject.Find("SliderHolder" + i).GetComponentInChildren<Slider>().value = ProgressFromDate(days[i].Time);
            }
            else
            {
                GameObject.Find("Check" + i).GetComponentInChildren<Text>().text = "No";
                GameObject.Find("SliderHolder" + i).GetComponentInChildren<Text>().text = timeString;
                GameObject.Find("SliderHolder" + i).GetComponentInChildren<Slider>().value = ProgressFromDate(days[i].Time);
            }
        }
    }

    /// <summary>
    /// Converts string hours to date.
    /// </summary>
    /// <returns>The DateTime.</returns>
    /// <param name="stringDate">String date.</param>
    private DateTime DateFromString(string stringDate)
    {
        DateTime date;

        // A two-character string such as "12" does not match "HH:mm", so TryParseExact fails and
        // date is DateTime.MinValue (hour 0).
        if (stringDate.Length == 2)
        {
            DateTime.TryParseExact(stringDate, _timeFormat, null, DateTimeStyles.None, out date);
        }
        else
        {
            DateTime.TryParseExact(stringDate, _timeFormat.Substring(1), null, DateTimeStyles.None, out date);
        }
        return date;
    }

    /// <summary>
    /// Converts date to string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="date">Date.</param>
    private String StringFromDate(DateTime date)
    {
        return date.ToString("HH:mm");
    }

    /// <summary>
    /// Converts (0.0,1.0] to HH:mm time format.
    /// </summary>
    /// <returns>Date.</returns>
    /// <param name="progress">Progress.</param>
    private DateTime DateFromProgressBar(float progress)
    {
        double result = progress * 24f;
        // Hours round up and the slider maps to 0..24. Example: 0.51*24 = 12.24 gives 13. At
        // progress 1 the hour is 24, which does not parse, so the result falls back to hour 0.
        int hours = (int)(Math.Ceiling(result));

        DateTime date = DateFromString(hours.ToString() + ":00");


        return date;
    }

    /// <summary>
    /// Converts HH:mm to (0.0, 1.0].
    /// </summary>
    /// <returns>The progress.</returns>
    /// <param name="date">Date.</param>
    private float ProgressFromDate(DateTime date)
    {
        string hourString = date.ToString("HH");
        float hour;
        float.TryParse(hourString, out hour);

        // Inverse of DateFromProgressBar for whole hours. Example: 13:00 gives 13/24 ≈ 0.542.
        return hour / 24;
    }

    /// <summary>
    /// Converts (0.0, 1.0] to HH:mm time format.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="progress">Progress.</param>
    private String StringFromProgressBar(float progress)
    {
        DateTime date = DateFromProgressBar(progress);
        return StringFromDate(date);
    }




}
