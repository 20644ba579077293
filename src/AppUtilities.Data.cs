using System;

public static partial class AppUtilities
{
    static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1);

    /// <summary>
    /// Seconds from 1970-01-01 of the date as its clock reads (its Kind is not looked at), the
    /// unit of DRIVE.START/END and GPS.TIME.
    /// </summary>
    public static long ToUnixSeconds(DateTime time)
    {
        return (long)(time - UnixEpoch).TotalSeconds;
    }

    public static DateTime FromUnixSeconds(long seconds)
    {
        return UnixEpoch.AddSeconds(seconds);
    }

    /// <summary>
    /// Stored card time (UTC) to the local time the history screen shows.
    /// </summary>
    public static long AddZeroCount(long stored)
    {
        return stored + TimeZoneOffsetSeconds();
    }

    /// <summary>
    /// Local time (query bounds) back to stored card time.
    /// </summary>
    public static long AddZeroOffset(long local)
    {
        return local - TimeZoneOffsetSeconds();
    }

    /// <summary>
    /// UTC offset of the time zone set in the card's config.bin (none while no settings are loaded).
    /// </summary>
    static long TimeZoneOffsetSeconds()
    {
        if (ConfigManager.GetCurrentData() == null) return 0;
        return TimeZoneData.GetUtcOffsetSeconds(ConfigManager.GetMemorySection().SecondByte);
    }
}
