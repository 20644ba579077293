/*
 * Round-trips config.bin and timeset.txt through ConfigManager inside a fresh temporary card
 * folder for each test. Each test writes a card file byte by byte, loads it and checks the section
 * getters, the checksum rules, saving, resetting and the missing-file result. The constructor
 * points SceneMain's static card root at that folder, so ConfigManager reads and writes under
 * root/CONFIG. The offsets below must track the section list above.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

// config.bin: 14 sections of 128 bytes (Flags, Modes, Reserve, Spare, Values, Scanner, Tracker,
// Cache, Router, Results, Logger, Parser, Syncer, Reporter) and the Status byte at 1792.
public class ConfigTests : IDisposable
{
    /// <summary>
    /// Start offsets of the sections the tests touch, each 128 times its place in the list above.
    /// Status at 14 × 128 = 1792 is the last byte of a 1793-byte file.
    /// </summary>
    const int Scanner = 640, Tracker = 768, Router = 1024, Results = 1152, Logger = 1280, Parser = 1408, Status = 1792;

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own Guid-named folder.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "cfgtest-" + Guid.NewGuid().ToString("N"));
    string ConfigPath => Path.Combine(root, "CONFIG", "config.bin");

    public ConfigTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "CONFIG"));
        // The card root as SceneMain keeps it after a folder or SD card is opened.
        var flags = BindingFlags.NonPublic | BindingFlags.Static;
        // GetUninitializedObject makes a SceneMain without running its constructor or field
        // initializers, which is enough for a non-null static instance.
        typeof(SceneMain).GetField("Instance3", flags).SetValue(null, RuntimeHelpers.GetUninitializedObject(typeof(SceneMain)));
        typeof(SceneMain).GetField("SdCardRoot", flags).SetValue(null, root);
    }

    /// <summary>
    /// The recursive delete removes config.bin, timeset.txt and anything the save calls wrote.
    /// </summary>
    public void Dispose() => Directory.Delete(root, true);

    /// <summary>
    /// Mirrors the card checksum: start at 255, add every byte from 256 up to 1791 with wraparound
    /// at 256, then invert. For CardFile the covered bytes are the text 1234 (49+50+51+52 = 202)
    /// and the settings 2+1+3+1+2+4+24 = 37. So 255 + 239 = 494, which wraps to 238, and ~238 is
    /// 17.
    /// </summary>
    internal static byte Checksum(byte[] file)
    {
        byte b = 255;
        for (int i = 256; i < Status; i++) b += file[i];
        return (byte)~b;
    }

    static byte[] CardFile()
    {
        // One byte past the last section, so Status is the final index.
        var f = new byte[Status + 1];
        // The firmware text sits in Flags at offset 0, outside the checksummed range.
        Encoding.UTF8.GetBytes("FW 1.02").CopyTo(f, 0);
        // Text in the Values section, which the reset test expects to survive.
        Encoding.UTF8.GetBytes("1234").CopyTo(f, 512);
        f[Scanner] = 2; f[Scanner + 26] = 1;     // quality high, Wi-Fi on
        f[Tracker + 1] = 3;                      // parking sensitivity
        f[Router + 3] = 1;                       // mph
        f[Results + 3] = 2;                      // record size
        f[Logger + 2] = 4;                       // volume
        f[Parser + 1] = 24;                      // time zone row (GMT)
        // Written last, after every covered byte has been set.
        f[Status] = Checksum(f);
        return f;
    }

    [Fact]
    public void LoadsCardSettingsAndTime()
    {
        File.WriteAllBytes(ConfigPath, CardFile());
        // The time file holds one line in year-month-day hour:minute:second form.
        File.WriteAllText(Path.Combine(root, "CONFIG", "timeset.txt"), "2024-05-01 13:04:09");

        // DownloadState.None is the success result.
        Assert.Equal(DownloadState.None, ConfigManager.LoadConfigFile());
        Assert.True(ConfigManager.HasConfigFile());
        Assert.StartsWith("FW 1.02", Encoding.UTF8.GetString(ConfigManager.GetCurrentDataEighth().szFirmware));
        // A file whose stored checksum matches is reported as signed.
        Assert.Equal(CardFileInfo.Signed, ConfigManager.GetLoadedFileInfoFifth());
        Assert.Equal(2, ConfigManager.GetFirstSection().Slot01);
        Assert.Equal(1, ConfigManager.GetFirstSection().Slot27);
        Assert.Equal(3, ConfigManager.GetTimeSection().Channel);
        Assert.Equal(1, ConfigManager.GetWeekSectionAlias().Trailer);
        Assert.Equal(2, ConfigManager.GetVolumeSection().Flag3);
        Assert.Equal(4, ConfigManager.GetToggleSection().Depth);
        // Row 24 of the time zone table is looked up, and the first space-separated token of the
        // result is its offset.
        Assert.Equal("+0:00", TimeZoneData.GetOffsetAndCities(ConfigManager.GetMemorySection().SecondByte).Split(' ')[0]);
        Assert.Equal((2024, 5, 1, 13, 4, 9), (ConfigManager.Year, ConfigManager.Month, ConfigManager.Day, ConfigManager.Hour, ConfigManager.Minute, ConfigManager.Second));
    }

    [Fact]
    public void SavesChangedValuesWithValidChecksum()
    {
        File.WriteAllBytes(ConfigPath, CardFile());
        Assert.Equal(DownloadState.None, ConfigManager.LoadConfigFile());
        ConfigManager.GetFirstSection().Slot01 = 0;
        // This is the same Router+3 byte that GetWeekSectionAlias read in the load test.
        ConfigManager.GetWeekSection().Trailer = 0;
        ConfigManager.GetMemorySection().SecondByte = 5;
        ConfigManager.GetVolumeSection().Flag3 = 1;
        Assert.Equal(DownloadState.None, ConfigManager.SaveConfigFile());
        // Writes timeset.txt in the same form that the load reads.
        Assert.Equal(DownloadState.None, ConfigManager.SaveTimeSettings(2025, 1, 2, 3, 4, 5));

        byte[] saved = File.ReadAllBytes(ConfigPath);
        // Saving keeps the file length and rewrites Status over the changed bytes.
        Assert.Equal(Status + 1, saved.Length);
        Assert.Equal(0, saved[Scanner]);
        Assert.Equal(0, saved[Router + 3]);
        Assert.Equal(5, saved[Parser + 1]);
        Assert.Equal(1, saved[Results + 3]);
        // Logger was not touched, so its loaded value is written back unchanged.
        Assert.Equal(4, saved[Logger + 2]);
        Assert.Equal(Checksum(saved), saved[Status]);
        Assert.Equal("2025-01-02 03:04:05", File.ReadAllText(Path.Combine(root, "CONFIG", "timeset.txt")));

        // Reloading shows that the saved checksum and the time file are both accepted.
        Assert.Equal(DownloadState.None, ConfigManager.LoadConfigFile());
        Assert.Equal(5, ConfigManager.GetMemorySection().SecondByte);
        Assert.Equal(2025, ConfigManager.Year);
    }

    [Fact]
    public void ResetWritesDefaultsAndKeepsOtherSections()
    {
        File.WriteAllBytes(ConfigPath, CardFile());
        Assert.Equal(DownloadState.None, ConfigManager.LoadConfigFile());
        Assert.Equal(DownloadState.None, ConfigManager.ResetAndSaveConfigThird());

        Assert.Equal(DownloadState.None, ConfigManager.LoadConfigFile());
        // Slot01 and Depth differ from the card's 2 and 4, so these are the reset values; the
        // Values text 1234 is carried over.
        Assert.Equal(0, ConfigManager.GetFirstSection().Slot01);
        Assert.Equal(4, ConfigManager.GetFirstSection().Slot02);
        Assert.Equal(3, ConfigManager.GetToggleSection().Depth);
        Assert.Equal(1, ConfigManager.GetWeekSection().Trailer);
        Assert.Equal("1234", Encoding.UTF8.GetString(ConfigManager.GetCurrentData().Values).TrimEnd('\0'));
    }

    [Fact]
    public void BadOrShortFileFailsChecksumAndFallsBackToDefaults()
    {
        byte[] f = CardFile();
        // Flipping one bit in a covered section breaks the checksum.
        f[Tracker] ^= 1;
        File.WriteAllBytes(ConfigPath, f);
        Assert.Equal(DownloadState.Checksum, ConfigManager.LoadConfigFile());
        // After a failed load, no config file counts as loaded.
        Assert.False(ConfigManager.HasConfigFile());

        // Flags and Modes are not covered by the checksum.
        f = CardFile();
        f[5] ^= 1;
        File.WriteAllBytes(ConfigPath, f);
        Assert.Equal(DownloadState.None, ConfigManager.LoadConfigFile());

        // A file too short for the layout is also reported as a checksum failure.
        File.WriteAllBytes(ConfigPath, new byte[100]);
        Assert.Equal(DownloadState.Checksum, ConfigManager.LoadConfigFile());
        // With the load failed, EnsureDataLoaded still yields data: Slot02 reads 4 and Trailer
        // reads 0.
        ConfigManager.EnsureDataLoaded();
        Assert.Equal(4, ConfigManager.GetFirstSection().Slot02);
        Assert.Equal(0, ConfigManager.GetWeekSectionAlias().Trailer);
    }

    [Fact]
    public void MissingFileIsReported()
    {
        // Nothing was written to CONFIG in this test, so both checks see no file.
        Assert.False(AppUtilities.IsConfigPresent(ConfigPath));
        Assert.Equal(DownloadState.FindFile, ConfigManager.LoadConfigFile());
        Assert.False(ConfigManager.HasConfigFile());
    }
}
