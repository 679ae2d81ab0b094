using System;

public static class DateUtil
{
    /// <summary>
    /// The current Unix time in whole seconds.
    /// </summary>
    public static long CurrentSecondsI()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Today's local date as yyyymmdd, for example 20261213.
    /// </summary>
    public static int GetCurrDayInt()
    {
        DateTime today = DateTime.Now;
        return today.Year * 10000 + today.Month * 100 + today.Day;
    }
}
