/*
 * Tests TripDatabase against two SQLite files and AviStreamIndex against RIFF AVI files. Each test
 * builds its files in its own temporary folder, either byte by byte or with ffmpeg. Both classes
 * keep static state, so each test loads its own data before it asserts anything and restores any
 * setting it changes. TripDatabase connections are closed before the folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

public class DataTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets a folder of its own.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));

    public DataTests() { Directory.CreateDirectory(dir); }

    public void Dispose()
    {
        // The connections are static and outlive the test instance. They are closed first so the
        // database files are not held open while the folder is removed.
        TripDatabase.CloseConnections();
        Directory.Delete(dir, true);
    }

    // ---- TripDatabase over the card's two SQLite files

    static long Stored(DateTime local) { return AppUtilities.AddZeroOffset(AppUtilities.ToUnixSeconds(local)); }

    (string drive, string gps) WriteCard(bool withRows)
    {
        // SQLiteConnection creates a file that does not exist yet, so both files start empty in
        // the test folder.
        string drive = Path.Combine(dir, ".history-drive.db"), gps = Path.Combine(dir, ".history-gps.db");
        using (var db = new SQLite.SQLiteConnection(drive))
        {
            db.Execute("CREATE TABLE DRIVE (TYPE INTEGER, START INTEGER, END INTEGER, DISTANCE INTEGER, SPEEDMAX INTEGER, SPEEDAVG INTEGER, EVTNUM INTEGER, MOTNUM INTEGER, OFFTYPE INTEGER, RESERVED INTEGER)");
            if (withRows)
            {
                var day = new DateTime(2024, 5, 1);
                // driving 10:00-10:30, driving 12:00-12:15, parking 20:00-20:10
                db.Execute("INSERT INTO DRIVE VALUES (1, ?, ?, 12, 80, 40, 4, 0, 0, 0)", Stored(day.AddHours(10)), Stored(day.AddHours(10.5)));
                db.Execute("INSERT INTO DRIVE VALUES (1, ?, ?, 7, 60, 35, 0, 0, 0, 0)", Stored(day.AddHours(12)), Stored(day.AddHours(12.25)));
                // TYPE 2 is the parking row. Its 5 goes in EVTNUM, and its distance and speeds are
                // 0.
                db.Execute("INSERT INTO DRIVE VALUES (2, ?, ?, 0, 0, 0, 5, 0, 0, 0)", Stored(day.AddHours(20)), Stored(day.AddHours(20).AddMinutes(10)));
            }
        }
        using (var db = new SQLite.SQLiteConnection(gps))
        {
            // Two of the three points fall inside the 10:00-10:30 drive. The third, at 15:00,
            // falls outside every drive.
            db.Execute("CREATE TABLE GPS (TIME INTEGER, LATITUDE INTEGER, LONGITUDE INTEGER)");
            if (withRows)
            {
                var t = new DateTime(2024, 5, 1, 10, 0, 0);
                db.Execute("INSERT INTO GPS VALUES (?, 3750000, 12690000)", Stored(t.AddMinutes(1)));
                db.Execute("INSERT INTO GPS VALUES (?, 3760000, 12700000)", Stored(t.AddMinutes(2)));
                db.Execute("INSERT INTO GPS VALUES (?, 3770000, 12710000)", Stored(t.AddHours(5)));
            }
        }
        return (drive, gps);
    }

    [Fact]
    public void TripDatabase_LoadsCardFilesAndSumsTheDay()
    {
        var card = WriteCard(true);
        Assert.True(TripDatabase.LoadDatabases(card.drive, card.gps));
        var day = new DateTime(2024, 5, 1);

        Assert.Equal(3, TripDatabase.GetDrivesBetween(day, day.AddDays(1)).Count);
        // 19 is 12 + 7, the DISTANCE of the two TYPE 1 rows.
        Assert.Equal(19, TripDatabase.SumTypeOneDistance(day, day.AddDays(1)));
        // 2700 is 1800 + 900 seconds, the two driving rows. The 600 seconds of the parking row
        // appear only under Park.
        Assert.Equal(2700, TripDatabase.SumDurationOfKindLocal(day, day.AddDays(1), RecordKind.All));
        Assert.Equal(600, TripDatabase.SumDurationOfKindLocal(day, day.AddDays(1), RecordKind.Park));
        var events = TripDatabase.SumEventsTypeOneTwo(day, day.AddDays(1));
        // x is the EVTNUM sum of the TYPE 1 rows (4 + 0), and y is that of the TYPE 2 row (5).
        Assert.Equal(4, events.x);
        Assert.Equal(5, events.y);
        var speed = TripDatabase.GetAverageSpeedStats(day, day.AddDays(1));
        // x is the highest SPEEDMAX, 80. y is the mean SPEEDAVG of the two driving rows: (40 + 35)
        // / 2 = 37.5.
        Assert.Equal(80, speed.x);
        Assert.Equal(37.5f, speed.y);
        Assert.Equal(day.AddHours(10), AppUtilities.FromUnixSeconds(TripDatabase.Drives[0].START_LOCAL));

        // The 15:00 point falls outside this window, which leaves the 10:01 and 10:02 points.
        var route = TripDatabase.GetGpsBetween(day.AddHours(10), day.AddHours(10.5));
        Assert.Equal(2, route.Count);
        Assert.Equal(day.AddHours(10).AddMinutes(1), AppUtilities.FromUnixSeconds(route[0].TIME));
        var centre = TripDatabase.FindCenterPoint(route);
        // The centre lies halfway between the two points: (3750000 + 3760000) / 2 and (12690000 +
        // 12700000) / 2.
        Assert.Equal(3755000, centre.LATITUDE);
        Assert.Equal(12695000, centre.LONGITUDE);
    }

    [Fact]
    public void TripDatabase_RangeRules()
    {
        var card = WriteCard(true);
        TripDatabase.LoadDatabases(card.drive, card.gps);
        // 10:00 is exactly the start of the first drive, which makes it the boundary case for both
        // rules below.
        var ten = new DateTime(2024, 5, 1, 10, 0, 0);
        // listed when it starts at the period's start, summed only when it starts after it
        Assert.Single(TripDatabase.GetDrivesBetween(ten, ten.AddHours(1)));
        Assert.Equal(0, TripDatabase.SumTypeOneDistance(ten, ten.AddHours(1)));
        // a drive still running at the end counts whole in the sums, but is not listed
        Assert.Equal(12, TripDatabase.SumTypeOneDistance(ten.AddMinutes(-1), ten.AddMinutes(10)));
        Assert.Empty(TripDatabase.GetDrivesBetween(ten.AddMinutes(-1), ten.AddMinutes(10)));
    }

    [Fact]
    public void TripDatabase_LocalTimesFollowTheCardTimeZone()
    {
        var card = WriteCard(true);
        // The config is loaded before its memory section is read. The saved zone byte is put back
        // in finally so later tests see the original zone.
        ConfigManager.EnsureDataLoaded();
        byte zone = ConfigManager.GetMemorySection().SecondByte;
        try
        {
            ConfigManager.GetMemorySection().SecondByte = 28; // -3:30
            TripDatabase.LoadDatabases(card.drive, card.gps);
            // 12600 seconds is 3.5 hours × 3600, so the local start lies 3:30 before the stored
            // start.
            Assert.Equal(TripDatabase.Drives[0].START - 12600, TripDatabase.Drives[0].START_LOCAL);
            ConfigManager.GetMemorySection().SecondByte = 24; // +0:00
            // ReloadDrivesLocalTime recomputes START_LOCAL from the current zone without reading
            // the files again.
            TripDatabase.ReloadDrivesLocalTime();
            Assert.Equal(TripDatabase.Drives[0].START, TripDatabase.Drives[0].START_LOCAL);
            ConfigManager.GetMemorySection().SecondByte = 28;
            // RefreshDrives also applies the current zone, which restores the -3:30 offset.
            TripDatabase.RefreshDrives();
            Assert.Equal(TripDatabase.Drives[0].START - 12600, TripDatabase.Drives[0].START_LOCAL);
        }
        finally { ConfigManager.GetMemorySection().SecondByte = zone; }
    }

    [Fact]
    public void TripDatabase_DeleteRemovesTheDriveFromTheFileOnly()
    {
        var card = WriteCard(true);
        TripDatabase.LoadDatabases(card.drive, card.gps);
        long start = TripDatabase.Drives[0].START;
        TripDatabase.DeleteDriveByStart(start);
        // The in-memory list drops from 3 drives to 2.
        Assert.Equal(2, TripDatabase.Drives.Count);
        // The static connections are closed before the file is opened directly.
        TripDatabase.CloseConnections();

        using (var db = new SQLite.SQLiteConnection(card.drive))
        {
            Assert.Equal(0, db.ExecuteScalar<int>("SELECT COUNT(*) FROM DRIVE WHERE START = ?", start));
            Assert.Equal(2, db.ExecuteScalar<int>("SELECT COUNT(*) FROM DRIVE"));
        }
        // The GPS file keeps all 3 points, including the two that fall inside the deleted drive.
        using (var db = new SQLite.SQLiteConnection(card.gps))
            Assert.Equal(3, db.ExecuteScalar<int>("SELECT COUNT(*) FROM GPS"));
    }

    [Fact]
    public void TripDatabase_EmptyAndMissingFiles()
    {
        var card = WriteCard(false);
        // A missing GPS file makes the load fail, and the next line checks that the load did not
        // create that file.
        Assert.False(TripDatabase.LoadDatabases(card.drive, Path.Combine(dir, "none.db")));
        Assert.False(File.Exists(Path.Combine(dir, "none.db")));

        // Tables with no rows still load successfully.
        Assert.True(TripDatabase.LoadDatabases(card.drive, card.gps));
        var day = new DateTime(2024, 5, 1);
        Assert.Empty(TripDatabase.Drives);
        Assert.Equal(0, TripDatabase.SumTypeOneDistance(day, day.AddYears(1)));
        // With no drives, the average speed comes out as 0.
        Assert.Equal(0, TripDatabase.GetAverageSpeedStats(day, day.AddYears(1)).y);
        var route = TripDatabase.GetGpsBetween(day, day.AddDays(1));
        Assert.Empty(route);
        // An empty route still yields a centre, with this fixed latitude.
        Assert.Equal(3756653, TripDatabase.FindCenterPoint(route).LATITUDE);
    }

    // ---- AviStreamIndex over AVI files

    static void Chunk(BinaryWriter w, string id, byte[] data)
    {
        // A RIFF chunk is a four-letter id, a 32-bit size that BinaryWriter writes little-endian,
        // and then the data.
        w.Write(Encoding.ASCII.GetBytes(id));
        w.Write(data.Length);
        w.Write(data);
        // Chunks are word-aligned, so odd data gets one pad byte that the size field does not
        // count.
        if ((data.Length & 1) == 1) w.Write((byte)0);
    }

    static byte[] List(string type, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        // A list body starts with its four-letter type, followed by its child chunks. The returned
        // bytes become the data of a LIST or RIFF chunk.
        w.Write(Encoding.ASCII.GetBytes(type));
        body(w);
        return ms.ToArray();
    }

    // RIFF 'AVI ' with hdrl/avih (usPerFrame, frames) and a movi list of video and '03tx' chunks
    string WriteAvi(int usPerFrame, string[] records)
    {
        // In the 56-byte main AVI header, offset 0 holds microseconds per frame and offset 16
        // holds the total frame count. The frame count here is one per record.
        var avih = new byte[56];
        BitConverter.GetBytes(usPerFrame).CopyTo(avih, 0);
        BitConverter.GetBytes(records.Length).CopyTo(avih, 16);
        var riff = List("AVI ", w =>
        {
            Chunk(w, "LIST", List("hdrl", h => { Chunk(h, "avih", avih); Chunk(h, "LIST", List("strl", s => Chunk(s, "strh", new byte[56]))); }));
            // A 3-byte JUNK chunk is padded to 4 bytes, so the reader has to step over unknown
            // chunks and pad bytes.
            Chunk(w, "JUNK", new byte[3]);
            Chunk(w, "LIST", List("movi", m =>
            {
                // Each frame is a 5-byte video chunk (odd, so padded) followed by its
                // NUL-terminated text record in a '03tx' chunk.
                foreach (var r in records) { Chunk(m, "00dc", new byte[5]); Chunk(m, "03tx", Encoding.ASCII.GetBytes(r + "\0")); }
            }));
            Chunk(w, "idx1", new byte[16]);
        });
        // The extension is upper case.
        string path = Path.Combine(dir, "clip.AVI");
        using (var w = new BinaryWriter(File.Create(path))) Chunk(w, "RIFF", riff);
        return path;
    }

    [Fact]
    public void AviStreamIndex_ReadsHeaderAndFrameRecords()
    {
        string path = WriteAvi(33333, new[] {
            "3733.9920,N,12658.6780,E,45.6,0.02,-0.98,0.10",
            "3345.0000,S,07030.0000,W,12.0,1.5,2.5,-3.5",
            ",,,,0,0,0,0" });
        Assert.True(AviStreamIndex.LoadNewlineText(path, LoadMode.FULL));

        Assert.Equal(3, AviStreamIndex.GetEntryCount());
        Assert.Equal(3, AviStreamIndex.PlaybackScale);
        Assert.Equal(33333, AviStreamIndex.ElapsedTime);
        // Degrees and minutes become degrees × 100000. For example, 3733.9920 N gives 37 + 33.992
        // / 60 = 37.566533, so about 3756653, and 12658.6780 E gives 126.977967, so about
        // 12697797.
        Assert.InRange(AviStreamIndex.GetSignedOffset(0), 3756651, 3756655);
        Assert.InRange(AviStreamIndex.GetOffsetTicks(0), 12697794, 12697798);
        // The fifth field, 45.6, comes back as 45.
        Assert.Equal(45, AviStreamIndex.GetScaleValue(0));
        Assert.Equal(0.02f, AviStreamIndex.GetDepthZero(0));
        Assert.Equal(-0.98f, AviStreamIndex.GetWidthZero(0));
        Assert.Equal(0.10f, AviStreamIndex.GetHeightZero(0));
        // South and west make the value negative: 33 + 45 / 60 = 33.75, giving -3375000, and 70 +
        // 30 / 60 = 70.5, giving about -7050000.
        Assert.Equal(-3375000, AviStreamIndex.GetSignedOffset(1));
        Assert.InRange(AviStreamIndex.GetOffsetTicks(1), -7050002, -7049998);
        Assert.Equal(-3.5f, AviStreamIndex.GetHeightZero(1));
        // Empty coordinate fields give 0.
        Assert.Equal(0, AviStreamIndex.GetSignedOffset(2));

        // a second FULL load replaces the records
        Assert.True(AviStreamIndex.LoadNewlineText(WriteAvi(40000, new[] { "0,N,0,E,1,0,0,0" }), LoadMode.FULL));
        Assert.Equal(1, AviStreamIndex.GetEntryCount());
    }

    [Fact]
    public void AviStreamIndex_HeaderOnlyGivesTheLengthOfAnFfmpegAvi()
    {
        string path = Path.Combine(dir, "ffmpeg.avi");
        // ffmpeg must be on the PATH. At 5 frames a second, 455 frames last 91 seconds.
        var p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=64x48:rate=5 -frames:v 455 -c:v mjpeg -y \"" + path + "\"") { UseShellExecute = false });
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);

        // Records left over from earlier tests are cleared, so the entry count below shows that
        // AVIHEADER reads no records.
        AviStreamIndex.Tracks.Clear();
        Assert.True(AviStreamIndex.LoadNewlineText(path, LoadMode.AVIHEADER));
        Assert.Equal(455, AviStreamIndex.PlaybackScale);
        // At 5 frames a second, each frame lasts 200000 microseconds.
        Assert.Equal(200000, AviStreamIndex.ElapsedTime);
        Assert.Equal("01:31", AviStreamIndex.FormatElapsedClock());
        AviStreamIndex.PlaybackScale = 72000; // 40 minutes at 30 frames a second
        AviStreamIndex.ElapsedTime = 33333;
        // 72000 × 33333 µs is 2399.976 s, which gives 2399 whole seconds, or 39:59. So the clock
        // truncates rather than rounding up to 40:00.
        Assert.Equal("39:59", AviStreamIndex.FormatElapsedClock());
        Assert.Equal(0, AviStreamIndex.GetEntryCount());
    }

    [Fact]
    public void AviStreamIndex_NotAnAviFails()
    {
        string path = Path.Combine(dir, "bad.AVI");
        File.WriteAllText(path, "not a riff file");
        // A text file without a RIFF header fails to load. On the next line, a file that does not
        // exist also returns false instead of throwing.
        Assert.False(AviStreamIndex.LoadNewlineText(path, LoadMode.FULL));
        Assert.False(AviStreamIndex.LoadNewlineText(Path.Combine(dir, "missing.AVI"), LoadMode.FULL));
    }
}
