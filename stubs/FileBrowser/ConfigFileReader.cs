// Stand-in for the native open/save panel plugin that the code calls ConfigFileReader (a file
// browser window). There is no window here: the panel's title and start folder are printed and the
// path is read from standard input. An empty line, or no input at all, is a cancel.
using System;
using System.IO;

public static class ConfigFileReader
{
    /// <summary>
    /// Folder panel: returns the chosen path, or one empty entry when cancelled.
    /// </summary>
    public static string[] ReadConfigFile(string title, string directory, bool multiselect)
    {
        Console.WriteLine(title + " [" + directory + "]: ");
        string line = Console.In.ReadLine();
        return new[] { line == null ? string.Empty : line.Trim() };
    }

    /// <summary>
    /// File panel (the samples' open call): returns the chosen path, or no entry when cancelled.
    /// </summary>
    public static string[] GPEDKNOIAHI(string title, string directory, string extension, bool multiselect)
    {
        string path = ReadConfigFile(title, directory, multiselect)[0];
        return path.Length == 0 ? new string[0] : new[] { path };
    }

    /// <summary>
    /// Save panel (the samples' save call): returns the path to write, or an empty string when cancelled.
    /// </summary>
    public static string ANDJFHPOLME(string title, string directory, string defaultName, string extension)
    {
        return ReadConfigFile(title, Path.Combine(directory, defaultName + "." + extension), false)[0];
    }
}
