using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Base of the player option sets: a key/value store whose keys starting with ':' or '-' are
/// handed to the native player as arguments ("key" or "key=value").
/// </summary>
public class PlayerConfig
{
    /// <summary>Default caching, in milliseconds.</summary>
    protected const int DefaultCachingValue = 300;
    private const string FixedSizeWidthKey = "fixed-size-width";
    private const string FixedSizeHeightKey = "fixed-size-height";

    private readonly Dictionary<string, string> options = new Dictionary<string, string>();

    public enum OptionMode
    {
        Default = -1,
        Disable = 0,
        Enable = 1
    }

    /// <summary>Each argument is split on its first '=' into key and value.</summary>
    public PlayerConfig(string[] args)
    {
        if (args == null)
            return;
        foreach (string arg in args)
        {
            if (string.IsNullOrEmpty(arg))
                continue;
            int split = arg.IndexOf('=');
            if (split < 0)
                options[arg] = string.Empty;
            else
                options[arg.Substring(0, split)] = arg.Substring(split + 1);
        }
    }

    /// <summary>
    /// Value of a key: for bool whether the key is present, otherwise the stored text converted
    /// to T (default when absent).
    /// </summary>
    protected T GetValue<T>(string key)
    {
        string value;
        bool present = options.TryGetValue(key, out value);
        if (typeof(T) == typeof(bool))
            return (T)(object)present;
        if (!present)
            return default(T);
        if (typeof(T) == typeof(string))
            return (T)(object)value;
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    /// <summary>Sets a key's value.</summary>
    protected void SetValue(string key, string value)
    {
        options[key] = value;
    }

    /// <summary>Removes a key.</summary>
    protected void RemoveOption(string key)
    {
        options.Remove(key);
    }

    /// <summary>Fixed size of the video buffer; zero lets the media decide.</summary>
    public Vector2 FixedVideoSize
    {
        get { return new Vector2(GetValue<int>(FixedSizeWidthKey), GetValue<int>(FixedSizeHeightKey)); }
    }

    /// <summary>The native arguments joined by separator, e.g. ":file-caching=300\n--rtsp-tcp".</summary>
    public string GetOptions(char separator)
    {
        StringBuilder result = new StringBuilder();
        foreach (KeyValuePair<string, string> option in options)
        {
            if (!option.Key.StartsWith(":") && !option.Key.StartsWith("-"))
                continue;
            result.Append(option.Key);
            if (!string.IsNullOrEmpty(option.Value))
                result.Append('=').Append(option.Value);
            result.Append(separator);
        }
        return result.ToString().Trim();
    }
}
