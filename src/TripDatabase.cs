/*
 * Opens a drive database and a GPS database through SQLite connections, and keeps every drive row
 * in the static Drives list so that most queries scan memory instead of the database.
 * LoadDatabases must run first: it opens both connections and fills START_LOCAL and END_LOCAL on
 * each cached row, and every aggregator compares those fields. Aggregators turn their DateTime
 * bounds into Unix seconds and skip rows whose end comes before their start. GPS lookups go
 * straight to the second connection, and CloseConnections releases both connections and empties
 * the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using SQLite4Unity3d;

// 차트 데이타 출력 기능을 제공한다.
public class TripDatabase
{
    // TDB 포인터
    static TripDatabase TDB = new TripDatabase();

    // AIM.db 포인터
    static TripDatabase AIM = new TripDatabase();

    // 드라이브 모드 포인터
    static SQLiteConnection TDBCONN = null;

    // GPS DB 포인터
    static SQLiteConnection AIMCONN = null;



    // 드라이브 모드 메모리 저장소
    public static List<DRIVE> Drives = new List<DRIVE>();

    //------------------------------------- GPS
    public static IEnumerable<GPS> QueryGpsTicks(long STARTE, long ENDE)
    {
        // The window is half-open: TIME equal to ENDE is excluded. The callers here turn the query
        // into a list at once, and AIMCONN must already be open when they do.
        var CONN = AIMCONN.Table<GPS>().Where(x => (x.TIME >= STARTE && x.TIME < ENDE));
        return CONN;
    }

    // 경로의 중심 좌표
    public static GPS FindCenterPoint(List<GPS> points)
    {
        GPS center = new GPS();
        // The min bounds start at a large sentinel and the max bounds at zero, so with an empty
        // list all four keep their starting values and the fallback below takes over.
        int minLat = 99999999;
        int maxLat = 0;
        int minLon = 99999999;
        int maxLon = 0;

        for (int i = 0; i < points.Count; i++)
        {
            if (points[i].LATITUDE < minLat)
                minLat = points[i].LATITUDE;
            if (points[i].LATITUDE > maxLat)
                maxLat = points[i].LATITUDE;
            if (points[i].LONGITUDE < minLon)
                minLon = points[i].LONGITUDE;
            if (points[i].LONGITUDE > maxLon)
                maxLon = points[i].LONGITUDE;
        }

        // This is the midpoint of the bounding box, not the mean of the points, and integer
        // division truncates it: latitudes 100 and 105 give 100 + 5/2 = 102.
        center.LATITUDE = minLat + (maxLat - minLat) / 2;
        center.LONGITUDE = minLon + (maxLon - minLon) / 2;

        // 좌표가 없으면 기본 위치
        if (maxLat == 0 || maxLon == 0 || minLat == 99999999 || minLon == 99999999)
        {
            // These fixed coordinates are returned when the list is empty, or when any bound still
            // holds its starting value.
            center.LATITUDE = 3756653;
            center.LONGITUDE = 12697796;
        }

        return center;
    }
    //-------------------------------------


    //------------------------------------- BOARD
    // 누적 주행거리
    public static long SumTypeOneDistance(DateTime STARTT, DateTime ENDT)
    {
        long ret = 0;

        long startTime = AppUtilities.ToUnixSeconds(STARTT);
        long endTime = AppUtilities.ToUnixSeconds(ENDT);

        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL) { continue; }

            // The two branches together reduce to startTime < START_LOCAL <= endTime, so the full
            // DISTANCE counts even when the drive ends after the window. With a window of
            // 1000–2000, a drive from 1500 to 2500 counts, but a drive from 1000 to 1500 does not,
            // because its start must be strictly after startTime.
            if ((startTime < Drives[i].START_LOCAL && endTime >= Drives[i].END_LOCAL)
               || (startTime < Drives[i].START_LOCAL && endTime >= Drives[i].START_LOCAL && endTime < Drives[i].END_LOCAL))
            {
                if (Drives[i].TYPE == 1)
                {
                    ret += Drives[i].DISTANCE;
                }
            }
        }
        return ret;
    }
    //-------------------------------------

    //------------------------------------- INIT
    // db 오픈
    public static bool LoadDatabases(string TDBPATH, string AIMPATH)
    {
        // Both files are checked first because the Create flag below would otherwise make new
        // empty databases in their place.
        if (!File.Exists(TDBPATH))
        {
            Debug.Log("TDB.Load() Drive 파일이 없음");
            return false;
        }
        else if (!File.Exists(AIMPATH))
        {
            Debug.Log("TDB.Load() Gps 파일이 없음");
            return false;
        }

        string DbPath1 = TDBPATH;
        string DbPath2 = AIMPATH;

        TDBCONN = new SQLiteConnection(DbPath1, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
        AIMCONN = new SQLiteConnection(DbPath2, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
        // The aggregators read START_LOCAL and END_LOCAL, not START and END, so these derived
        // values must be filled before any query runs.
        Drives = QueryAllDrives().ToList();
        for (int i = 0; i < Drives.Count; i++)
        {
            Drives[i].START_LOCAL = AppUtilities.AddZeroCount(Drives[i].START);
            Drives[i].END_LOCAL = AppUtilities.AddZeroCount(Drives[i].END);
        }

        return true;
    }
    // db 언로드
    public static void CloseConnections()
    {
        // Drives is cleared only when the drive connection was open, and TrimExcess releases the
        // list's spare capacity.
        if (TDBCONN != null)
        {
            TDBCONN.Close();
            Drives.Clear();
            Drives.TrimExcess();
            TDBCONN = null;
        }

        if (AIMCONN != null)
        {
            AIMCONN.Close();
            AIMCONN = null;
        }
    }
    // 기간만큼 데이타를 업데이트
    public static void ReloadDrivesLocalTime()
    {
        // If no database is loaded, this does nothing and leaves the current cache as it is.
        // Otherwise it rereads the full DRIVE table and rebuilds the local times, the same way
        // LoadDatabases does.
        if (TDBCONN == null)
        { return; }
        Drives = QueryAllDrives().ToList();
        for (int i = 0; i < Drives.Count; i++)
        {
            Drives[i].START_LOCAL = AppUtilities.AddZeroCount(Drives[i].START);
            Drives[i].END_LOCAL = AppUtilities.AddZeroCount(Drives[i].END);
        }
    }
    public static void RefreshDrives()
    {
        // Like ReloadDrivesLocalTime, this replaces the cache with a fresh read of the whole DRIVE
        // table and recomputes the local times.
        if (TDBCONN == null)
        { return; }

        Drives = QueryDriveTable().ToList();
        for (int i = 0; i < Drives.Count; i++)
        {
            Drives[i].START_LOCAL = AppUtilities.AddZeroCount(Drives[i].START);
            Drives[i].END_LOCAL = AppUtilities.AddZeroCount(Drives[i].END);
        }
    }
    //-------------------------------------


    //------------------------------------- ALERT
    // 누적 주행거리
    public static long SumTypeZeroDistanceRange(DateTime STARTT, DateTime ENDT)
    {
        // The same window rule as SumTypeOneDistance applies here, but only TYPE 0 rows add their
        // DISTANCE.
        long ret = 0;

        long startTime = AppUtilities.ToUnixSeconds(STARTT);
        long endTime = AppUtilities.ToUnixSeconds(ENDT);

        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL) { continue; }

            if ((startTime < Drives[i].START_LOCAL && endTime >= Drives[i].END_LOCAL)
               || (startTime < Drives[i].START_LOCAL && endTime >= Drives[i].START_LOCAL && endTime < Drives[i].END_LOCAL))
            {
                if (Drives[i].TYPE == 0)
                {
                    ret += Drives[i].DISTANCE;
                }
            }
        }
        return ret;
    }
    //-------------------------------------



    //-------------------------------------
    public static IEnumerable<DRIVE> QueryAllDrives()
    {
        return TDBCONN.Table<DRIVE>();
    }
    public static IEnumerable<DRIVE> QueryDriveTable()
    {
        return TDBCONN.Table<DRIVE>();
    }
    public static IEnumerable<DRIVE> QueryDriveRecords()
    {
        return TDBCONN.Table<DRIVE>();
    }
    public static void DeleteDriveByStart(long start)
    {
        // Only the first cached row with this START is removed from memory. The SQL statement then
        // deletes every database row that matches it.
        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].START == start)
            {
                Drives.RemoveAt(i);
                break;
            }
        }
        TDBCONN.Execute("DELETE FROM DRIVE WHERE START = ?;", start);
        TDBCONN.Commit();
    }
    public static List<DRIVE> GetDrivesBetween(DateTime START_DATETIME, DateTime END_DATETIME)
    {
        // This uses a stricter rule than the sums: the drive must lie fully inside the window,
        // with its start inclusive and its end exclusive. With a window of 1000–2000, a drive from
        // 1000 to 1999 is returned, but one from 1500 to 2000 is not.
        List<DRIVE> ret = new List<DRIVE>();
        long startTime = AppUtilities.ToUnixSeconds(START_DATETIME);
        long endTime = AppUtilities.ToUnixSeconds(END_DATETIME);
        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL){ continue;	}

            if (Drives[i].START_LOCAL >= startTime && Drives[i].END_LOCAL < endTime)
            {
                ret.Add(Drives[i]);
            }
        }
        return ret;
    }

    // 그래프 출력용
    public static Vector2 SumEventsTypeOneTwo(DateTime START_DATETIME, DateTime END_DATETIME)
    {
        // x totals EventCount for TYPE 1 rows and y totals it for TYPE 2 rows, using the
        // start-inside-window rule. Rows of any other type are ignored.
        Vector2 ret = Vector2.zero;

        long startTime = AppUtilities.ToUnixSeconds(START_DATETIME);
        long endTime = AppUtilities.ToUnixSeconds(END_DATETIME);

        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL)
            {
                continue;
            }

            if ((startTime < Drives[i].START_LOCAL && endTime >= Drives[i].END_LOCAL)
                 || (startTime < Drives[i].START_LOCAL && endTime >= Drives[i].START_LOCAL && endTime < Drives[i].END_LOCAL))
            {
                if (Drives[i].TYPE == 1)
                {
                    ret.x += Drives[i].EventCount;
                }
                else if (Drives[i].TYPE == 2)
                {
                    ret.y += Drives[i].EventCount;
                }


            }
        }

        return ret;
    }
    public static Vector2 GetAverageSpeedStats(DateTime START_OF_DAY, DateTime END_OF_DAY)
    {
        // x becomes the highest SPEEDMAX among TYPE 1 rows in the window. y becomes the mean
        // SPEEDAVG of those rows, counting only rows whose average is positive.
        Vector2 ret = Vector2.zero;

        long startTime = AppUtilities.ToUnixSeconds(START_OF_DAY);
        long endTime = AppUtilities.ToUnixSeconds(END_OF_DAY);
        int count = 0;

        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL)
            {
                continue;
            }

            if ((startTime < Drives[i].START_LOCAL && endTime >= Drives[i].END_LOCAL)
                 || (startTime < Drives[i].START_LOCAL && endTime >= Drives[i].START_LOCAL && endTime < Drives[i].END_LOCAL))
            {
                if (Drives[i].TYPE == 1)
                {
                    if (Drives[i].SPEEDAVG > 0)
                    {
                        ret.y += Drives[i].SPEEDAVG;	// 주행 평균 속도
                        count++;
                    }
                    if (ret.x < Drives[i].SPEEDMAX)
                        ret.x = Drives[i].SPEEDMAX;	// 최대 속도
                }
            }
        }
        // With averages of 40, 0 and 60, only two rows count, so y is 100 / 2 = 50. If no row
        // counts, y stays 0 and the division is skipped.
        if (count > 0)
        {
            ret.y /= count;
        }

        return ret;
    }

    // 구간 주행 정보(구간통계에서 사용)
    public static long SumTypeZeroDistance(DateTime START_DATETIME, DateTime END_DATETIME)
    {
        long ret = 0;

        long startTime = AppUtilities.ToUnixSeconds(START_DATETIME);
        long endTime = AppUtilities.ToUnixSeconds(END_DATETIME);
        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL)
            {
                continue;
            }

            if ((startTime < Drives[i].START_LOCAL && endTime >= Drives[i].END_LOCAL)
                 || (startTime < Drives[i].START_LOCAL && endTime >= Drives[i].START_LOCAL && endTime < Drives[i].END_LOCAL))
            {
                if (Drives[i].TYPE == 0)
                {
                    ret += Drives[i].DISTANCE;
                }
            }
        }

        return ret;
    }

    //최신 날짜를 얻기 위해
    public static DateTime FindNextGpsDay(DateTime SOD)
    {

        // Checks up to ten one-day windows starting at SOD and returns the first day that has any
        // GPS row. If none of them has one, SOD itself is returned. If SOD has no rows and the
        // next day does, the result is SOD plus one day.
        List<GPS> resultLIST = new List<GPS>();
        DateTime one_day = SOD;
        for (int i = 0; i < 10; i++)
        {
            DateTime endOneDay = one_day.AddDays(1);
            // The bounds pass through AddZeroOffset before the GPS query, as they do in
            // GetGpsBetween.
            long startT = AppUtilities.AddZeroOffset(AppUtilities.ToUnixSeconds(one_day));
            long endT = AppUtilities.AddZeroOffset(AppUtilities.ToUnixSeconds(endOneDay));
            resultLIST = QueryGpsTicks(startT, endT).ToList();

            if (resultLIST.Count > 0)
            {
                return one_day;
            }
            else
            {
                one_day = one_day.AddDays(1);
            }
        }

        return SOD;
    }

    // 주행 기록
    public static long SumDurationOfKind(DateTime START_DATETIME, DateTime END_DATETIME, RecordKind EVENT)
    {
        // Adds up END_LOCAL minus START_LOCAL, in seconds, for each row whose TYPE equals the
        // given kind and whose start falls in (startTime, endTime].
        long ret = 0;

        long startTime = AppUtilities.ToUnixSeconds(START_DATETIME);
        long endTime = AppUtilities.ToUnixSeconds(END_DATETIME);

        for (int i = 1; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL)
            {
                continue;
            }

            if (Drives[i].TYPE == (int)EVENT)
            {
                if ((startTime < Drives[i].START_LOCAL && endTime >= Drives[i].END_LOCAL)
                     || (startTime < Drives[i].START_LOCAL && endTime >= Drives[i].START_LOCAL && endTime < Drives[i].END_LOCAL))
                {
                    ret += Drives[i].END_LOCAL - Drives[i].START_LOCAL;
                }
            }
        }

        return ret;
    }

    // 주행 기록
    public static long SumDurationOfKindLocal(DateTime START_DATETIME, DateTime END_DATETIME, RecordKind EVENT)
    {
        // Uses the same duration sum and window rule, scanning the cache from its first element.
        long ret = 0;

        long startTime = AppUtilities.ToUnixSeconds(START_DATETIME);
        long endTime = AppUtilities.ToUnixSeconds(END_DATETIME);

        for (int i = 0; i < Drives.Count; i++)
        {
            if (Drives[i].END_LOCAL < Drives[i].START_LOCAL)
            {
                continue;
            }

            if (Drives[i].TYPE == (int)EVENT)
            {
                if ((startTime < Drives[i].START_LOCAL && endTime >= Drives[i].END_LOCAL)
                     || (startTime < Drives[i].START_LOCAL && endTime >= Drives[i].START_LOCAL && endTime < Drives[i].END_LOCAL))
                {
                    ret += Drives[i].END_LOCAL - Drives[i].START_LOCAL;
                }
            }
        }

        return ret;
    }
    //-------------------------------------

    //------------------------------------- CHART
    // 기록이 있는 연도 범위 (x: 최소, y: 최대)
    public static Vector2 GetEndYearRange()
    {
        // The year range takes in the years of both start and end times. With an empty cache, x
        // stays 9999 and y stays 0, so x is larger than y.
        int maxYear = 0;
        int minYear = 9999;

        for (int i = 0; i < Drives.Count; i++)
        {
            int startYear = AppUtilities.FromUnixSeconds(Drives[i].START_LOCAL).Year;
            int endYear = AppUtilities.FromUnixSeconds(Drives[i].END_LOCAL).Year;
            if (startYear > maxYear)
                maxYear = startYear;
            if (endYear > maxYear)
                maxYear = endYear;
            if (startYear < minYear)
                minYear = startYear;
            if (endYear < minYear)
                minYear = endYear;
        }

        Vector2 ret = Vector2.zero;
        ret.x = minYear;
        ret.y = maxYear;
        return ret;
    }
    //-------------------------------------

    public static List<GPS> GetGpsBetween(DateTime STARTT, DateTime ENDT)
    {
        List<GPS> resultLIST = new List<GPS>();

        // The bounds are converted with AddZeroOffset before the query, and each returned TIME is
        // then rewritten with AddZeroCount, the same call used to fill the drive rows' local
        // times.
        long startTime2 = AppUtilities.AddZeroOffset(AppUtilities.ToUnixSeconds(STARTT));
        long endTime2 = AppUtilities.AddZeroOffset(AppUtilities.ToUnixSeconds(ENDT));

        resultLIST = QueryGpsTicks(startTime2, endTime2).ToList();

        for (int i = 0; i < resultLIST.Count; i++)
        {
            // This changes TIME in place on the GPS objects that the query returned.
            resultLIST[i].TIME = AppUtilities.AddZeroCount(resultLIST[i].TIME);
        }

        return resultLIST;
    }
}
