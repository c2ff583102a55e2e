using System;
using System.Globalization;

/// <summary>
/// The game calendar. A season runs from 7 June to the next 7 June, when the game rolls over to the next one.
/// </summary>
public static class DateManager
{
    public static event Action DateChanged;

    private static DateTime _date = GetStartDate();

    private static DateTime GetStartDate()
    {
        return new DateTime(DataManager.startYear, 6, 7);
    }

    public static DateTime GetDate()
    {
        return _date;
    }

    public static void SetDate(DateTime date)
    {
        _date = date.Date;
    }

    /// <summary>
    /// Sets the date saved as "M/d/yyyy", or the start date if there's none
    /// </summary>
    public static void SetDate(string date)
    {
        DateTime savedDate;
        if (DateTime.TryParse(date, DataManager.DateCulture, DateTimeStyles.None, out savedDate))
        {
            SetDate(savedDate);
        }
        else
        {
            SetDate(GetStartDate());
        }
    }

    /// <summary>
    /// Moves the calendar on one day
    /// </summary>
    public static void AdvanceDay()
    {
        _date = _date.AddDays(1);
        DateChanged?.Invoke();
    }

    public static void HardReset()
    {
        _date = GetStartDate();
    }

    /// <summary>
    /// Weeks since the game started, from 1
    /// </summary>
    public static int GetWeek()
    {
        return (_date - GetStartDate()).Days / 7 + 1;
    }

    /// <summary>
    /// The season's week as the fixture generator counts them: week 1 starts on the first Tuesday of July, the weeks before the season starts are 0 or less
    /// </summary>
    public static int GetFixtureWeek()
    {
        DateTime weekOne = new DateTime(GetSeasonStartDate().Year, 7, 1);
        while (weekOne.DayOfWeek != DayOfWeek.Tuesday)
        {
            weekOne = weekOne.AddDays(1);
        }
        return (int)Math.Floor((_date - weekOne).Days / 7.0) + 1;
    }

    /// <summary>
    /// Days since the season started on 7 June
    /// </summary>
    public static int GetDayIndex()
    {
        return (_date - GetSeasonStartDate()).Days;
    }

    /// <summary>
    /// The next 7 June, today if it is 7 June
    /// </summary>
    public static DateTime GetEndOfSeasonDate()
    {
        DateTime seasonStart = GetSeasonStartDate();
        return seasonStart == _date ? _date : seasonStart.AddYears(1);
    }

    public static int GetWeeksUntilEndOfSeason()
    {
        return (GetEndOfSeasonDate() - _date).Days / 7;
    }

    private static DateTime GetSeasonStartDate()
    {
        DateTime seasonStart = new DateTime(_date.Year, 6, 7);
        return _date < seasonStart ? seasonStart.AddYears(-1) : seasonStart;
    }
}
