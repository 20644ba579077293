using System;

/// <summary>
/// Unit and scale helpers of the driving-history screen. The card stores distances in km and
/// speeds in km/h; the flag passed with each value is true while the screen shows km.
/// </summary>
public static partial class AppUtilities
{
    const double KmPerMile = 1.609344;

    /// <summary>
    /// A stored km value in the unit shown: unchanged for km, converted for miles.
    /// </summary>
    public static double ConvertMilesToKm(long value, bool isKm)
    {
        return isKm ? value : value / KmPerMile;
    }

    public static float ConvertMilesToKmAlt(float value, bool isKm)
    {
        return isKm ? value : (float)(value / KmPerMile);
    }

    public static string FormatDistanceKmMiles(long distance, bool isKm)
    {
        return ConvertMilesToKm(distance, isKm).ToString("F1") + (isKm ? " Km" : " Miles");
    }

    public static string FormatSpeedUnitLabel(float speed, bool isKm)
    {
        return ((int)ConvertMilesToKmAlt(speed, isKm)).ToString() + (isKm ? " Km/h" : " Mi/h");
    }

    /// <summary>
    /// Rounds a chart maximum up to the axis top: a multiple of 5, 50, 500, ... with at least 5, so
    /// a fifth of it (one axis step) is a whole number above zero even when every value is 0.
    /// </summary>
    public static long RoundToStepBucket(long value)
    {
        long bucket = 5;
        while (bucket * 10 < value)
        {
            bucket *= 10;
        }
        return Math.Max(bucket, (value + bucket - 1) / bucket * bucket);
    }
}
