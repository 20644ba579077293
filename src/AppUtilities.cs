using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The program's own helpers: clip names and files, resources, the canvas fit and file copies, the
/// settings-file checks, card time and the history screen's units and chart scale.
/// </summary>
public static class AppUtilities
{
    /// <summary>
    /// Clips are AVI files; any other extension is not a clip of the camera.
    /// </summary>
    public static bool IsValidVideoFile(string path)
    {
        return Path.GetExtension(path).ToUpper() == ".AVI";
    }

    /// <summary>
    /// A *_2.AVI clip holds two video tracks: Track 1 front, Track 2 rear.
    /// </summary>
    public static bool IsTrackedClipName(string path)
    {
        return path.ToUpper().EndsWith("_2.AVI");
    }

    public static string GetRevisionLabel()
    {
        return BuildInfo.Version;
    }

    /// <summary>
    /// Clip names start with the recording time, yyyyMMdd_HHmmss (e.g. 20190701_123000_INF_2.avi);
    /// the result is that time plus fOffset seconds into the clip.
    /// </summary>
    public static bool GetDateTimeFromFilename(string fileName, float fOffset, out DateTime dt)
    {
        dt = DateTime.MinValue;
        string name = Path.GetFileName(fileName);
        if (name.Length < 15)
            return false;
        if (!DateTime.TryParseExact(name.Substring(0, 15), "yyyyMMdd_HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            return false;
        dt = dt.AddSeconds(fOffset);
        return true;
    }

    /// <summary>
    /// Scales the scene's canvas to the screen: with bFill false the whole canvas stays visible,
    /// with true it fills the screen and the overflow is cut.
    /// </summary>
    public static void FitCanvasToScreenHigh(GameObject root, bool bFill)
    {
        CanvasScaler scaler = root.GetComponentInChildren<CanvasScaler>(true);
        if (scaler == null || Screen.height == 0 || scaler.referenceResolution.y == 0f)
            return;
        float screenRatio = (float)Screen.width / Screen.height;
        float canvasRatio = scaler.referenceResolution.x / scaler.referenceResolution.y;
        // 0 matches the width, 1 the height.
        float match = (screenRatio > canvasRatio) != bFill ? 1f : 0f;
        if (scaler.matchWidthOrHeight != match)
            scaler.matchWidthOrHeight = match;
    }

    /// <summary>
    /// The text of a resource file (Resources/name.*), or an empty string when there is none.
    /// </summary>
    public static string LoadTextResource(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>(name);
        if (asset == null)
        {
            UnityEngine.Debug.LogError("LoadTextResource() " + name);
            return string.Empty;
        }
        return asset.text;
    }

    /// <summary>
    /// The key for the map page. No key ships with the program, so the page gets none.
    /// </summary>
    public static string DecryptSignatureText()
    {
        return string.Empty;
    }

    /// <summary>
    /// The user's home folder; Movies and Pictures under it are the default save folders.
    /// </summary>
    public static string GetProjectRootPath()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    }

    /// <summary>
    /// Names of the mounted volumes (folders under /Volumes), sorted.
    /// </summary>
    public static List<string> ListConfiguredVolumes()
    {
        List<string> list = new List<string>();
        DirectoryInfo volumes = new DirectoryInfo("/Volumes");
        if (!volumes.Exists)
            return list;
        DirectoryInfo[] dirs = volumes.GetDirectories();
        for (int i = 0; i < dirs.Length; i++)
        {
            if ((dirs[i].Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                continue;
            list.Add(dirs[i].Name);
        }
        list.Sort(StringComparer.Ordinal);
        return list;
    }

    /// <summary>
    /// Whether a list row has its check box (PanelF/Toggle); includeInactive also accepts a hidden
    /// PanelF.
    /// </summary>
    public static bool HasPanelTextId(GameObject item, bool includeInactive)
    {
        Transform panel = item.transform.Find("PanelF");
        if (panel == null || (!includeInactive && !panel.gameObject.activeInHierarchy))
            return false;
        return panel.Find("Toggle") != null;
    }

    /// <summary>
    /// Copies a clip to dest, reporting (percent, state) each step: state 0 while copying, 1 when
    /// done, -1 on failure. CH2 copies the file; FRONT or REAR takes that track of a two-track
    /// clip (through ffmpeg, without re-encoding).
    /// </summary>
    public static IEnumerator CreateDownloadTask(CameraChannel channel, string source, string dest, Action<int, int> progress)
    {
        if (channel != CameraChannel.CH2 && IsTrackedClipName(source))
        {
            Process process = null;
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("ffmpeg") { UseShellExecute = false, RedirectStandardError = true };
                foreach (string arg in new[] { "-y", "-v", "error", "-i", source, "-map", channel == CameraChannel.FRONT ? "0:v:0" : "0:v:1", "-map", "0:a?", "-c", "copy", dest })
                    info.ArgumentList.Add(arg);
                process = Process.Start(info);
                process.ErrorDataReceived += (sender, e) => { };
                process.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("CreateDownloadTask() " + e.Message);
            }
            if (process == null)
            {
                progress(0, -1);
                yield break;
            }
            while (!process.HasExited)
            {
                progress(0, 0);
                yield return null;
            }
            progress(100, process.ExitCode == 0 ? 1 : -1);
            yield break;
        }

        FileStream input = null;
        FileStream output = null;
        try
        {
            input = File.OpenRead(source);
            output = File.Create(dest);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("CreateDownloadTask() " + e.Message);
        }
        if (output == null)
        {
            input?.Dispose();
            progress(0, -1);
            yield break;
        }
        byte[] buffer = new byte[1 << 20];
        long total = input.Length;
        long done = 0;
        int read;
        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
            done += read;
            progress((int)(done * 100 / total), 0);
            yield return null;
        }
        input.Dispose();
        output.Dispose();
        progress(100, 1);
    }

    /// <summary>
    /// True when the settings file (a card's CONFIG/config.bin) is there.
    /// </summary>
    public static bool IsConfigPresent(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// Reads the firmware text at the start of config.bin: Signed when the camera wrote one,
    /// None when it is blank.
    /// </summary>
    public static CardFileInfo CheckRoguardSignature(string path)
    {
        using (FileStream fs = File.OpenRead(path))
        {
            return fs.ReadByte() > 0 ? CardFileInfo.Signed : CardFileInfo.None;
        }
    }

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

    // The card stores distances in km and speeds in km/h; the flag passed with each value below is
    // true while the history screen shows km.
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

    /// <summary>
    /// True while the scene of that name is loaded, e.g. "SceneMsg" while a dialog is open.
    /// </summary>
    public static bool IsSceneLoaded(string sceneName)
    {
        return SceneManager.GetSceneByName(sceneName).isLoaded;
    }
}
