using System;

/// <summary>
/// SchedulerDay.cs is an entity represents a day of the week in scheduler.
/// </summary>
public class SchedulerDay
{
    /// <summary>
    /// Holds 1 for on and 0 for off once loaded; -1 is only read from prefs for a first run and
    /// replaced.
    /// </summary>
    private int _isChecked;
    /// <summary>
    /// Only the hour part is meaningful.
    /// </summary>
    private DateTime _time;

    /// <summary>
    /// Gets the value that represent if day of the week mode is on or off.
    /// </summary>
    public int IsChecked
    {
        get
        {
            return _isChecked;
        }
        set
        {
            _isChecked = value;
        }
    }

    /// <summary>
    /// Gets the time when day of the week mode is on.
    /// </summary>
    public DateTime Time
    {
        get
        {
            return _time;
        }
        set
        {
            _time = value;
        }
    }

}
